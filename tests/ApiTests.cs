using System.IO;
using SettingsBackend;
using Xunit;

namespace SettingsBackend.Tests
{
    /// <summary>
    /// Under Mono the system folders are "", so System32 and SysWOW64 are both the working folder: each API is found
    /// twice, once where an x64 file belongs and once where an x86 one does
    /// </summary>
    public class ApiTests : Machine
    {
        /// <summary>
        /// The stand-in simulates an x64 Windows on every machine; SystemArchitecure is read once per process, so
        /// every test that reaches it sets the same
        /// </summary>
        public ApiTests()
        {
            SetMachine("system machine=x64");
        }

        [Fact]
        public void SearchFindsTheApisOfTheSystemFolders()
        {
            // The files sit in the root, which is both system folders here, so each one is found
            // twice.
            Pe.Write(@"\PCANBasic.dll", Pe.X64, "4.9.0.3");
            Pe.Write(@"\PEAKRP32.dll", Pe.X86, "3.1.0.0");
            var settings = new ApiSettings();

            var apis = Search(settings).Added.Cast<Api>().ToArray();

            Assert.Equal(new[]
            {
                ("PCAN-RP1210C API", "PEAKRP32.dll", "3.1.0.0", ApiArchitecture.x86),
                ("PCAN-RP1210C API", "PEAKRP32.dll", "3.1.0.0", ApiArchitecture.x86),
                ("PCAN-Basic API", "PCANBasic.dll", "4.9.0.3", ApiArchitecture.x64),
                ("PCAN-Basic API", "PCANBasic.dll", "4.9.0.3", ApiArchitecture.x64)
            }, apis.Select(api => (api.Name, api.FileName, api.SoftwareVersion, api.Architecture)).ToArray());
            // The first of each pair is the System32 copy: the x86 file there belongs in SysWOW64,
            // and the x64 copy found in SysWOW64 belongs in System32.
            Assert.Equal(new[] { ApiError.ApiSupposedForSysWOW64, ApiError.NoError, ApiError.NoError, ApiError.ApiSupposedForSystem32 }, apis.Select(api => api.Error).ToArray());
            Assert.True(settings.HasRP1210Api);
            // The RP1210 list holds both copies, including the misplaced one.
            Assert.Equal(apis.Take(2), settings.GetRP1210CApis());

            // With no file changed, a second search reports nothing.
            var (added, removed) = Search(settings);
            Assert.Empty(added);
            Assert.Empty(removed);
        }

        [Fact]
        public void ArchitectureOfTheFileDecidesTheError()
        {
            Pe.Write(@"\PCANBasic.dll", Pe.Arm64);
            File.WriteAllBytes(@"\PLinApi.dll", new byte[256]);

            var apis = Search(new ApiSettings()).Added.Cast<Api>().ToArray();

            // 256 zero bytes give no known architecture, and Arm64 doesn't fit the x64 machine.
            // Distinct folds the two copies of each file together.
            Assert.Equal(new[] { ApiError.ApiOnWrongArchitecture, ApiError.ArchitectureUnknown }, apis.Select(api => api.Error).Distinct().ToArray());

            File.WriteAllBytes(@"\PLinApi.dll", new byte[16]);
            // 16 bytes are too few to read the header.
            Assert.Throws<EndOfStreamException>(() => new Api("PLIN-API", "PLinApi.dll", @"\"));
            File.WriteAllBytes(@"\PLinApi.dll", new byte[256]);
        }
    }
}
