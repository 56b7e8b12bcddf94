using System.Linq;
using System.Threading;
using Xunit;

namespace Ssharp_AI_Box.Tests
{
    public class PageTests : PanelTest
    {
        public PageTests()
        {
            Connect();
        }

        [Fact]
        public void VideoOutputChoicesAreAppliedAndReadBack()
        {
            panel.Press(10009);
            Assert.Equal("Start", S(10000));

            panel.Press(10012);   // UVC
            panel.Press(10014);   // Cross
            panel.Press(10016);   // switching OFF
            panel.Press(10017);   // crop ON
            Assert.Equal(new[] { "UVC", "Cross", "OFF", "ON" }, new uint[] { 10001, 10002, 10003, 10004 }.Select(S));
            Assert.All(new uint[] { 10019, 10020, 10025, 10026 }, join => Assert.True(B(join)));
            panel.Press(10023);

            panel.Press(10021);
            // After 10021 the labels must still match the choices that 10023 applied.
            Assert.Equal(new[] { "Start", "UVC", "Cross", "OFF", "ON" }, new uint[] { 10000, 10001, 10002, 10003, 10004 }.Select(S));
            panel.Press(10010);
            panel.Press(10022);
            Assert.Equal("Stop", S(10000));
        }

        [Fact]
        public void ApplyMapsTheLabelsToTheCommand()
        {
            panel.Press(10015);   // switching ON
            panel.Press(10024);   // UVC + HDMI
            panel.Press(10013);   // PBP, which also blanks the crop label
            // Switching ON maps to SwitchingMode 0, UVC + HDMI maps to OutputFormat 2, and PBP
            // maps to OutputLayout 1 with crop off. The raw text is matched, so the fields must
            // come in this order.
            Assert.Contains("\"IsCrop\":false,\"OutputFormat\":2,\"OutputLayout\":1,\"SwitchingMode\":0", Printed(() => panel.Press(10023)));

            panel.Press(10016);   // switching OFF
            panel.Press(10011);   // HDMI
            panel.Press(10017);   // crop ON
            // OFF gives SwitchingMode 1 and HDMI gives OutputFormat 1, while OutputLayout keeps
            // the 1 chosen for PBP above.
            Assert.Contains("\"IsCrop\":true,\"OutputFormat\":1,\"OutputLayout\":1,\"SwitchingMode\":1", Printed(() => panel.Press(10023)));
        }

        [Fact]
        public void SystemSettingsAreSetAndReadBack()
        {
            panel.Press(10109);
            panel.Press(10114);
            panel.Press(10115);
            Assert.Equal(new[] { "ON", "1280 * 720", "60" }, new uint[] { 10100, 10102, 10103 }.Select(S));

            panel.Press(7);   // the console page sets 1080 behind the label's back
            panel.Press(10121);
            panel.Press(10123);
            panel.Press(10124);
            // The label reads 1920 * 1080 although 10114 chose 720, so the read-back takes the
            // box's value and not the last choice.
            Assert.Equal(new[] { "ON", "1920 * 1080", "60" }, new uint[] { 10100, 10102, 10103 }.Select(S));
        }

        [Fact]
        public void MicrophoneWithAnAddressConnectsAndDisconnects()
        {
            panel.Type(4, "{\"Command\":\"SetSoundSetting\",\"SoundTabIndex\":3,\"SoundSetting\":{\"SoundDeviceIndex\":3,\"IPAddress\":\"127.0.0.1\",\"Port\":5000}}");
            panel.Press(3);
            panel.Press(10225);
            Assert.Equal("127.0.0.1", S(10202));
            Assert.Equal("5000", S(10203));
            Assert.Contains(">Disconnected<", S(10201));
            // These two buttons come on once a microphone is selected; with none selected they
            // stay off after connecting.
            Assert.True(B(10267) && B(10268));

            panel.Press(10211);
            Assert.Equal("Connected", S(10201));
            panel.Press(10212);
            Assert.Equal("Disconnected", S(10201));
        }

        [Fact]
        public void MicrophoneWithNoAddressCannotBeFound()
        {
            panel.Press(10226);
            Assert.Equal("", S(10202));
            panel.Press(10211);   // the box reports it Disconnected until the attempt fails
            Assert.Contains("Microphone cannot be found", S(10201));
            Assert.True(B(10267) && B(10268));
        }

        [Fact]
        public void ResetStandbyAndWakeUp()
        {
            panel.Press(10115);
            panel.Press(10416);   // reset
            AssertPanelAtStart();
            Connect();
            Assert.Equal("30", S(10103));

            panel.Press(10418);   // standby
            // In standby, only 10455 stays enabled among the command buttons.
            Assert.Equal(new uint[] { 10455 }, CommandButtons.Where(B));
            Assert.False(B(51));
            panel.Press(10419);   // wake up
            AssertPanelAtStart();
        }

        [Fact]
        public void RebootAndPowerOffDropTheLink()
        {
            foreach (uint button in new uint[] { 10415, 10417 })
            {
                panel.Press(button);
                AssertPanelAtStart();
                // The box closes the link on its own after the command, so the check is pressed
                // again until Disconnected shows, for at most 2 s.
                Assert.True(SpinWait.SpinUntil(() => { panel.Press(10432); return S(10).Contains(">Disconnected<"); }, 2000));
                Connect();
            }
        }
    }
}
