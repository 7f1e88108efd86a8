using System.Windows.Forms;

namespace welvaRen.Box
{
    /// <summary>
    /// Error Message Box
    /// </summary>
    public class ErrorBox
    {
        /// <summary>
        /// Error Message Box
        /// </summary>
        /// <example>
        /// ErrorBox("Error","ถูกต้องครับ");
        /// </example>
        public ErrorBox()
		{
		}
		
		/// <summary>
		/// Error Message Box
		/// </summary>
		/// <example>
		/// ErrorBox("Error","ถูกต้องครับ");
		/// </example>
		public  ErrorBox(IWin32Window oOwner,string cText)
		{
			MessageBox.Show(oOwner,cText,"แจ้งข้อผิดพลาด",MessageBoxButtons.OK,MessageBoxIcon.Error);
		}
		
		/// <summary>
		/// Unable to read error
		/// </summary>
        public void ReadDataError(IWin32Window oOwner)
		{
            MessageBox.Show(oOwner, "ไม่สามารถอ่านข้อมูลได้ กรุณาลองใหม่อีกครั้ง!", "แจ้งข้อผิดพลาด",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Unable to save error
        /// </summary>
        public void SaveDataError(IWin32Window oOwner)
        {
            MessageBox.Show(oOwner, "ไม่สามารถบันทึกข้อมูลได้ กรุณาลองใหม่อีกครั้ง!", "แจ้งข้อผิดพลาด",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// Input is empty
        /// </summary>
        public void InputDataEmpty(IWin32Window oOwner)
        {
            MessageBox.Show(oOwner, "ท่านยังใส่ข้อมูลไม่ครบ กรุณาตรวจสอบอีกครั้ง!", "แจ้งข้อผิดพลาด",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
