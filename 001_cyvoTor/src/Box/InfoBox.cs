using System.Windows.Forms;

namespace welvaRen.Box
{
    /// <summary>
    /// Information Box
    /// </summary>
    public class InfoBox
    {
        /// <summary>
        /// Information Box 
        /// </summary>
        /// <example>
        /// InfoBox("Thank you.");
        /// </example>
        public InfoBox(IWin32Window oOwner,string cText)
        {
            MessageBox.Show(oOwner,cText, "Information.", MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }

        /// <summary>
        /// Information Box 
        /// </summary>
        /// <example>
        /// InfoBox("Thank you.");
        /// </example>
        public InfoBox(IWin32Window oOwner, string cText, string cTitle)
        {
            MessageBox.Show(oOwner, cText, cTitle, MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }

    }
}
