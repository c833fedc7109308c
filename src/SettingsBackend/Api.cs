/*
 * Describes one installed copy of an API DLL. FindApi probes System32 and, on systems that are not
 * x86, SysWOW64, and builds an Api for each file that exists. The constructor reads the file's
 * icon and version, then parses the PE header to classify its machine type, searching for the
 * .a64xrm name to tell the hybrid ARM kinds apart. The result is checked against the architecture
 * expected for the folder, and a mismatch becomes an ApiError chosen by the OS architecture. Other
 * members report whether the OS or this process can load the file, and order Api objects for
 * display.
 */
using System.Diagnostics;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace SettingsBackend
{
    public class Api : PeakSoftware
    {
        /// <summary>
        /// Matched byte by byte by CheckForArmSpecialSection; a hit anywhere in the header bytes
        /// counts as the section being present.
        /// </summary>
        private static readonly byte[] SpecialArmSectionIdentifier = { 0x2e, 0x61, 0x36, 0x34, 0x78, 0x72, 0x6d }; // ".a64xrm"
        /// <summary>
        /// Path the file is actually read from. It differs from Location when the folder is reached
        /// through another alias such as sysnative, and it is what Equals, GetHashCode and the
        /// ordering use.
        /// </summary>
        private string m_actualLocation;

        public bool ArchitectureKnown { get { return Architecture != ApiArchitecture.unknown; } }
        public ApiArchitecture Architecture { get; private set; }
        public string Name { get; private set; }
        public string Location { get; private set; }
        public ApiError Error { get; private set; }

        /// <summary>
        /// Create a Api object from a Api dll file
        /// </summary>
        /// <param name="apiName">The API dll file name</param>
        /// <param name="fileName">name</param>
        /// <param name="path">The file path with the backslash as last character</param>
        /// <param name="apiLocationArchitecture">Architecture of the parent path of the dll file (e.g. system32 should be x64); ApiArchitecture.unknown disables the check</param>
        /// <param name="actualLocation">If the Api is stored in a folder and accessed over a symlink from another location</param>
        public Api(string apiName, string fileName, string path, ApiArchitecture apiLocationArchitecture = ApiArchitecture.unknown, string actualLocation = null)
        {
            FileName = fileName;
            Name = apiName;
            // Location is the path shown to users; path must already end with a backslash, so
            // concatenating the file name gives a full path.
            Location = path + fileName;
            
            // All file reads below (icon, version info, PE header) go through m_actualLocation, so
            // the alias folder is used whenever one is given.
            if(actualLocation != null)
                m_actualLocation = actualLocation + fileName;
            else
                m_actualLocation = Location;

            FileIcon = System.Drawing.Icon.ExtractAssociatedIcon(m_actualLocation);
            SoftwareVersion = FileVersionInfo.GetVersionInfo(m_actualLocation).FileVersion;
            Architecture = GetArchitectureOfDll(m_actualLocation);

            // An unreadable or non-PE header stops here with ArchitectureUnknown, before the
            // folder check is made.
            if (!ArchitectureKnown)
            {
                Error = ApiError.ArchitectureUnknown;
                return;
            }

            // Passing unknown as the expected architecture skips this check, so the object ends
            // with NoError. Example: an x86 DLL found in System32 on an x64 system (expected x64)
            // goes to GetSpecificError.
            if (apiLocationArchitecture != Architecture && apiLocationArchitecture != ApiArchitecture.unknown)
            {
                Error = GetSpecificError();
                return;
            }

            Error = ApiError.NoError;
        }

        /// <summary>
        /// Only called after the folder check failed, so Architecture is known and differs from the
        /// folder's expected value. On x64 and ARM64 systems, a file the OS can run is reported as
        /// belonging to the other folder. For example, an x86 DLL in System32 on x64 gives
        /// ApiSupposedForSysWOW64, and an x64 DLL in SysWOW64 gives ApiSupposedForSystem32. Any
        /// other fitting architecture, such as ARM64EC on x64, gets the general
        /// ApiInWrongDirectory.
        /// </summary>
        private ApiError GetSpecificError()
        {
            if (ApiSettings.SystemArchitecure == System.Runtime.InteropServices.Architecture.X64)
            {
                if (!FitsSystemArchitecture())
                    return ApiError.ApiOnWrongArchitecture;
                else if (Architecture == ApiArchitecture.x64)
                    return ApiError.ApiSupposedForSystem32;
                else if (Architecture == ApiArchitecture.x86)
                    return ApiError.ApiSupposedForSysWOW64;
                else
                    return ApiError.ApiInWrongDirectory;
            }
            else if (ApiSettings.SystemArchitecure == System.Runtime.InteropServices.Architecture.X86) {
                if (!FitsSystemArchitecture())
                    return ApiError.ApiOnWrongArchitecture;
                else
                    return ApiError.ApiInWrongDirectory;
            }
            else // arm
            {
                // Reached for every OS architecture other than X64 and X86; here an ARM64X file is
                // the one that belongs in System32, mirroring x64 on an x64 system.
                if (!FitsSystemArchitecture())
                    return ApiError.ApiOnWrongArchitecture;
                else if (Architecture == ApiArchitecture.ARM64X)
                    return ApiError.ApiSupposedForSystem32;
                else if (Architecture == ApiArchitecture.x86)
                    return ApiError.ApiSupposedForSysWOW64;
                else
                    return ApiError.ApiInWrongDirectory;
            }
        }

        /// <summary>
        /// Whether the OS can run the file at all, regardless of folder: x64 systems accept x86,
        /// x64, ARM64X and ARM64EC, x86 systems only x86, and every other system additionally plain
        /// ARM64.
        /// </summary>
        public bool FitsSystemArchitecture()
        {
            if (ApiSettings.SystemArchitecure == System.Runtime.InteropServices.Architecture.X64) {
                return Architecture == ApiArchitecture.x86 || Architecture == ApiArchitecture.x64 || Architecture == ApiArchitecture.ARM64X || Architecture == ApiArchitecture.ARM64EC;
            }
            else if (ApiSettings.SystemArchitecure == System.Runtime.InteropServices.Architecture.X86) {
                return Architecture == ApiArchitecture.x86;
            }
            else {
                return Architecture == ApiArchitecture.x86 || Architecture == ApiArchitecture.x64 || Architecture == ApiArchitecture.ARM64 || Architecture == ApiArchitecture.ARM64X || Architecture == ApiArchitecture.ARM64EC;
            }
        }

        /// <summary>
        /// Whether this process could load the file: an x64 process accepts x64 and the two ARM64
        /// hybrid kinds, an x86 process only x86, and any other process ARM64 or ARM64X.
        /// </summary>
        public bool FitsApplicationArchitecture()
        {
            if (RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X64) {
                return Architecture == ApiArchitecture.x64 || Architecture == ApiArchitecture.ARM64X || Architecture == ApiArchitecture.ARM64EC;
            }
            else if (RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86) {
                return Architecture == ApiArchitecture.x86;
            }
            else {
                return Architecture == ApiArchitecture.ARM64 || Architecture == ApiArchitecture.ARM64X;
            }
        }

        /// <summary>
        /// Reads the 32-bit offset stored at 0x3C of the DOS header to find the PE signature, then
        /// the COFF Machine field right after it. No exception is caught here, so a missing or too
        /// short file throws out of the constructor.
        /// </summary>
        private ApiArchitecture GetArchitectureOfDll(string path)
        {
            using FileStream fStream = new FileStream(path, FileMode.Open, FileAccess.Read);
            using BinaryReader reader = new BinaryReader(fStream);
            fStream.Seek(0x3c, SeekOrigin.Begin);
            Int32 peOffset = reader.ReadInt32();

            fStream.Seek(peOffset, SeekOrigin.Begin);
            UInt32 peHead = reader.ReadUInt32();

            if (peHead != 0x00004550) // "PE\0\0", little-endian
            {
                reader.Close();
                fStream.Close();
                return ApiArchitecture.unknown;
            }

            // Machine is the first COFF header field, directly after the 4-byte signature, so the
            // reader is already positioned on it.
            UInt16 arch = reader.ReadUInt16();

            ApiArchitecture APIArchitecture = ApiArchitecture.unknown;

            // The AMD64 and ARM64 machine values each split into two results depending on whether
            // the headers contain the .a64xrm name; peOffset + 4 is passed as the COFF header
            // start.
            if (arch == 0x8664)
            {   // AMD64
                if (CheckForArmSpecialSection(fStream, reader, peOffset + 4)) {
                    APIArchitecture = ApiArchitecture.ARM64EC;
                }
                else {
                    APIArchitecture = ApiArchitecture.x64;
                }
            }
            else if (arch == 0x200)
            {   // Intel Itanium
                APIArchitecture = ApiArchitecture.x64;
            }
            else if (arch == 0x014c)
            {   // x86
                APIArchitecture = ApiArchitecture.x86;
            }
            else if(arch == 0xAA64)
            {   // ARM64
                if (CheckForArmSpecialSection(fStream, reader, peOffset + 4)) {
                    APIArchitecture = ApiArchitecture.ARM64X;
                }
                else {
                    APIArchitecture = ApiArchitecture.ARM64;
                }
            }
            else
            {
                APIArchitecture = ApiArchitecture.unknown;
            }

            reader.Close();
            fStream.Close();

            return APIArchitecture;
        }

        /// <summary>
        /// Receives the COFF header start. Offset 16 there is SizeOfOptionalHeader, and offset 80
        /// lies 60 bytes into the optional header, which is SizeOfHeaders in the PE format. That
        /// many bytes are read from the file start, covering the section table, and scanned for the
        /// section name.
        /// </summary>
        private bool CheckForArmSpecialSection(FileStream dllStream, BinaryReader dllReader, int peOffset)
        {
            // Search for .a64xrm Section
            dllStream.Seek(16 + peOffset, SeekOrigin.Begin);
            if (dllReader.ReadUInt16() < 0x40)
                return false; // file does not contain this section

            dllStream.Seek(80 + peOffset, SeekOrigin.Begin);
            uint size = dllReader.ReadUInt32();
            dllStream.Seek(0, SeekOrigin.Begin);
            byte[] buffer = new byte[size];

            // A short read, for example from a truncated file, counts as no special section.
            if (dllStream.Read(buffer, 0, (int)size) != size) {
                return false;
            }

            // Search for ".a64xrm" in buffer
            int position = 0;
            // position counts how many leading pattern bytes are matched so far. Example over
            // "..a64xrm": the first '.' gives 1, the second '.' fails against 'a' but equals the
            // first byte so position restarts at 1, and the remaining bytes bring it to 7, a
            // match.
            for (int i = 0; i < size; i++)
            {
                if (buffer[i] == SpecialArmSectionIdentifier[position])
                {
                    position++;
                }
                else if(buffer[i] == SpecialArmSectionIdentifier[0])
                { // fallback to first letter search when partial match was wrong
                    position = 1;
                }
                else
                {
                    position = 0;
                }

                if (position == SpecialArmSectionIdentifier.Length)
                {
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Find the PCAN-Basic API (usually PCANBasic.dll) in the Windows system and creates Api objects for each found API
        /// </summary>
        /// <param name="fileName">File name of the DLL e.g. "PCANBasic.dll"</param>
        /// <param name="apiName">Arbitrary name for the API (stored to the Api.Name parameter)</param>
        /// <returns>The found API's</returns>
        public static Api[] FindApi(string fileName, string apiName)
        {
            Api system32Api = null;
            Api sysWow64Api = null;

            // Returns zero, one or two entries, with the System32 entry first when both exist.
            int found = 0;

            if (GetSystem32Api(out system32Api, fileName, apiName))
                found++;

            // SysWOW64 is only probed on systems that are not x86; this also keeps
            // GetExpectedArchitecture(false) from throwing there.
            if (ApiSettings.SystemArchitecure != System.Runtime.InteropServices.Architecture.X86) {
                if (GetSysWOW64Api(out sysWow64Api, Environment.Is64BitProcess, fileName, apiName))
                    found++;
            }

            if (found == 2)
            {
                return new Api[2] { system32Api, sysWow64Api };
            }
            else if (found == 1)
            {
                if (system32Api != null)
                    return new Api[1] { system32Api };
                else
                    return new Api[1] { sysWow64Api };
            }
            else
            {
                return new Api[0];
            }
        }

        /// <summary>
        /// Find Api file in System32 directory
        /// </summary>
        private static bool GetSystem32Api(out Api api, string fileName, string apiName)
        {
            api = null; // default

            string System32Path;
            // Accessing the system32 in a 64-bit OS from a 32-bit application 
            // https://docs.microsoft.com/windows/desktop/WinProg64/file-system-redirector#file-system-redirector-functions
            if (RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86 && ApiSettings.SystemArchitecure != System.Runtime.InteropServices.Architecture.X86)
                System32Path = Environment.SystemDirectory + "\\..\\sysnative\\";
            else
                System32Path = Environment.SystemDirectory + "\\";

            if (File.Exists(System32Path + fileName))
            {
                // The displayed Location is the system directory while reads go through
                // System32Path, and the expected architecture is the one the OS expects in
                // System32.
                api = new Api(apiName, fileName, Environment.SystemDirectory + "\\", GetExpectedArchitecture(true), System32Path);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Find Api file in SysWOW64 directory
        /// </summary>
        private static bool GetSysWOW64Api(out Api api, bool is64BitProcess, string fileName, string apiName)
        {
            string APIPath = "";

            api = null; // default falue

            // Accessing the SysWOW64 from a 32-bit application
            // https://docs.microsoft.com/en-us/windows/win32/winprog64/file-system-redirector#file-system-redirector-functions
            if (RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
                APIPath = Environment.SystemDirectory + "\\";
            else
                APIPath = Environment.GetFolderPath(Environment.SpecialFolder.SystemX86) + "\\";

            // A 32-bit process's system directory is redirected to SysWOW64, so it is probed
            // directly; other processes use the SystemX86 folder. In both cases the displayed
            // Location is the SystemX86 folder.
            if (File.Exists(APIPath + fileName))
            {
                api = new Api(apiName, fileName, Environment.GetFolderPath(Environment.SpecialFolder.SystemX86) + "\\", GetExpectedArchitecture(false), APIPath);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Return the architecture where the Api should be stored
        /// </summary>
        /// <param name="isSystem32"></param>
        private static ApiArchitecture GetExpectedArchitecture(bool isSystem32)
        {
            // Accessing the system32 in a 64-bit OS:
            // https://docs.microsoft.com/en-us/windows/win32/winprog64/file-system-redirector#file-system-redirector-functions
            if (ApiSettings.SystemArchitecure == System.Runtime.InteropServices.Architecture.X64) {
                // On x64 the native folder expects x64 and SysWOW64 expects x86; on ARM64 the
                // native folder expects ARM64X.
                if (isSystem32)
                    return ApiArchitecture.x64;
                else
                    return ApiArchitecture.x86;
            }
            else if (ApiSettings.SystemArchitecure == System.Runtime.InteropServices.Architecture.X86) {
                // An x86 system has only System32. Of the shown callers, only the SysWOW64 lookup
                // passes false, and FindApi does not call it on x86 systems.
                if (isSystem32)
                    return ApiArchitecture.x86;
                else
                    throw new ArgumentException("32 Bit OS do not have SYSWOW64 directory");
            }
            else if (ApiSettings.SystemArchitecure == System.Runtime.InteropServices.Architecture.Arm64) {
                if (isSystem32)
                    return ApiArchitecture.ARM64X;
                else
                    return ApiArchitecture.x86;
            }

            // Any other OS architecture yields unknown, which disables the folder check in the
            // constructor.
            return ApiArchitecture.unknown;
        }

        public override bool Equals(object? obj)
        {
            Api? api = obj as Api;
            if (api == null)
                return false;

            // The PeakSoftware part must match too, and the same file reached through different
            // actual folders gives different Api objects.
            return (base.Equals(obj) &&
                   Name == api.Name &&
                   m_actualLocation == api.m_actualLocation &&
                   Architecture == api.Architecture &&
                   Error == api.Error);
        }

        public override int GetHashCode()
        {
            // Mirrors the fields Equals compares, so equal Api objects produce equal hash codes.
            return HashCode.Combine(base.GetHashCode(), Name, m_actualLocation, Architecture, Error);
        }

        /// <summary>
        /// Returns for sorting: True if api1 is alphabetically below api2, else False. Names are primarily checked. If the names are equal, the architecture is compared next.
        /// </summary>
        /// <returns>Api1.Name &lt; Api2.Name or architecture (x86 before x64) or location name</returns>
        public static bool operator <(Api api1, Api api2)
        {
            // Order is Name by string.Compare, then Architecture by its enum value, then actual
            // location. Example: two entries named alike, one x86 and one x64, sort by the numeric
            // values of those ApiArchitecture members.
            if (api1.Name != api2.Name)
                return string.Compare(api1.Name, api2.Name) < 0;
            else if(api1.Architecture != api2.Architecture)
                return api1.Architecture < api2.Architecture;
            else
                return string.Compare(api1.m_actualLocation, api2.m_actualLocation) < 0;
        }

        /// <summary>
        /// Returns for sorting: True if api2 is alphabetically below api1, else False.
        /// </summary>
        /// <returns></returns>
        public static bool operator >(Api api1, Api api2)
        {
            // Greater means neither Equals nor less, so the result depends on Equals as well as on
            // the less-than ordering.
            return (!api1.Equals(api2) && !(api1 < api2));
        }
    }
}
