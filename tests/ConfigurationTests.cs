/*
 * xUnit tests for reading loop configurations from data package files, and for the enum helper
 * that parses and shows the loop values. Each reader is built over a new Papi that is not ready,
 * so these reads run with no phone connected.
 */
namespace Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest.Tests
{
    using System;
    using System.IO;
    using Nokia.CareSuite.DataPackages;
    using Nokia.CareSuite.ProductAdaptation;
    using Nokia.ProductApi.AudioVisual;
    using Xunit;

    public class ConfigurationTests
    {
        /// <summary>
        /// Selecting the file raises the selection's change event before the reader is created, so
        /// the reader sees the file only through CurrentDataPackage.
        /// </summary>
        private static AudioLoopbackConfigurationReader ReaderFor(string path)
        {
            var dataPackage = new DataPackageSelection();
            dataPackage.Select(path);
            return new AudioLoopbackConfigurationReader(new Papi(), dataPackage);
        }

        [Fact]
        public void ReaderReturnsTheLoopsInOrderWithTheirValues()
        {
            var loops = ReaderFor(Path.Combine("packages", "AudioLoops.xml")).Read();

            // The loops come in the order they appear in the package file.
            Assert.Equal(new[] { "Microphone to earpiece", "Microphone to loudspeaker", "Headset" }, new[] { loops[0].LoopName, loops[1].LoopName, loops[2].LoopName });
            Assert.Equal(EnumAudioLoopbackInput.Microphone, loops[1].Input);
            Assert.Equal(EnumAudioLoopbackMode.SingleEnded, loops[1].InputMode);
            Assert.Equal(EnumAudioLoopbackOutput.Loudspeaker, loops[1].Output);
            Assert.Equal(EnumAudioLoopbackMode.SingleEnded, loops[1].OutputMode);
        }

        [Fact]
        public void ReaderReturnsNullWithoutTheLoopNodeAndThrowsForAnUnknownValue()
        {
            // A package with no loop node gives null, not an empty list.
            Assert.Null(ReaderFor(Path.Combine("packages", "NoAudioLoops.xml")).Read());

            string path = Path.GetTempFileName();
            // "Radio" is no EnumAudioLoopbackOutput member, so reading this loop throws
            // ArgumentException.
            File.WriteAllText(path, "<P><AudioControlConfiguration><AudioLoopConfiguration><Loop><Name>L</Name><Input>Microphone</Input><InputMode>Balanced</InputMode><Output>Radio</Output><OutputMode>Balanced</OutputMode></Loop></AudioLoopConfiguration></AudioControlConfiguration></P>");
            Assert.Throws<ArgumentException>(() => ReaderFor(path).Read());
            File.Delete(path);
        }

        [Fact]
        public void EnumHelperMatchesBySuffixAndShowsTheDisplayTextOrTheRawName()
        {
            // Spaces and case are ignored, and the text only needs to match the end of a member
            // name: " ENDED " gives SingleEnded.
            Assert.Equal(EnumAudioLoopbackMode.SingleEnded, EnumHelper.GetEnum<EnumAudioLoopbackMode>(" ENDED "));
            Assert.Equal("Not available", EnumHelper.GetDisplayItemForEnum(EnumAudioLoopbackInput.NA).ToString());
            // A member with no display text, such as DayOfWeek.Friday, shows its plain name.
            Assert.Equal("Friday", EnumHelper.GetDisplayItemForEnum(DayOfWeek.Friday).ToString());
        }
    }
}
