using System.Drawing;

namespace SettingsBackend
{
    /// <summary>
    /// Base of a PEAK software file (API or driver)
    /// </summary>
    public abstract class PeakSoftware
    {
        /// <summary>
        /// Gets the file name
        /// </summary>
        public string FileName { get; protected set; } = "";

        /// <summary>
        /// Gets the file version
        /// </summary>
        public string SoftwareVersion { get; protected set; } = "";

        /// <summary>
        /// Gets the icon of the file
        /// </summary>
        public Icon? FileIcon { get; protected set; }

        protected PeakSoftware()
        {
        }

        protected PeakSoftware(string fileName, string softwareVersion)
        {
            FileName = fileName;
            SoftwareVersion = softwareVersion;
        }

        /// <summary>
        /// Compares if this instance and another given object are equal
        /// </summary>
        /// <param name="obj">The object to compare with this instance</param>
        /// <returns>True, if both have the same file name and version</returns>
        public override bool Equals(object? obj)
        {
            return (obj is PeakSoftware software) && (FileName == software.FileName) && (SoftwareVersion == software.SoftwareVersion);
        }

        /// <summary>
        /// Gets the hash-code of this instance
        /// </summary>
        /// <returns>Hash code for the current object</returns>
        public override int GetHashCode()
        {
            return HashCode.Combine(FileName, SoftwareVersion);
        }
    }
}
