/*
 * Reads machine identifiers through wr_GetHardwareInfo and GetHardDrive and checks only their
 * shape, as uppercase hex of fixed length or a fixed Model, Type and Serial No layout, so the
 * values themselves may differ from machine to machine.
 */
using System.Management;
using Xunit;

namespace welvaRen.Tests
{
    public class HardwareTests
    {
        [Fact]
        public void VolumeSerialIsDriveC()
        {
            // No argument, "C" and an empty string all give the same serial, so both defaults mean
            // drive C; a letter with no volume throws ManagementException instead of giving empty
            // text.
            wr_GetHardwareInfo oInfo = new wr_GetHardwareInfo();
            string cSerial = oInfo.GetVolumeSerial();
            Assert.Matches("^[0-9A-F]{8}$", cSerial);
            Assert.Equal(cSerial, oInfo.GetVolumeSerial("C"));
            Assert.Equal(cSerial, oInfo.GetVolumeSerial(""));
            Assert.Throws<ManagementException>(() => oInfo.GetVolumeSerial("D"));
        }

        [Fact]
        public void MacAddressesAndCpuIdsAreRead()
        {
            wr_GetHardwareInfo oInfo = new wr_GetHardwareInfo();
            // The single MAC must be the first entry of the comma-joined list and may not be all
            // zeros.
            string cMac = oInfo.GetMACAddress();
            Assert.Matches("^[0-9A-F]{12}$", cMac);
            Assert.NotEqual("000000000000", cMac);
            Assert.Matches("^[0-9A-F]{12}(,[0-9A-F]{12})*$", oInfo.GetMACAddressAll());
            Assert.StartsWith(cMac, oInfo.GetMACAddressAll());

            // The same rule holds for CPU ids, with 16 hex digits each.
            string cCpu = oInfo.GetCPUId();
            Assert.Matches("^[0-9A-F]{16}$", cCpu);
            Assert.Matches("^[0-9A-F]{16}(,[0-9A-F]{16})*$", oInfo.GetCPUIdAll());
            Assert.StartsWith(cCpu, oInfo.GetCPUIdAll());
        }

        [Fact]
        public void HardDrivesAreListed()
        {
            string[] aDisks = new GetHardDrive().SerialNo();
            Assert.NotEmpty(aDisks);
            // Each entry packs model, bus type and serial into one pipe-separated line.
            Assert.All(aDisks, cDisk => Assert.Matches(@"^Model : \S.*\|Type : (SCSI|IDE|USB)\|Serial No : \S.*$", cDisk));
        }
    }
}
