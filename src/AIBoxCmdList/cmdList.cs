/*
 * Holds ready-made JSON command texts for a device the file's comments call AI-Box, one public
 * string field per command, each an object whose "Command" key names the operation. The fields are
 * grouped under comments into commands after which no JSON comes back and commands that return
 * JSON. The class has no methods and sends nothing, so code elsewhere must read a field from a
 * cmdList instance and transmit it. Some strings are complete as written, while others hold tokens
 * such as XX or slash-separated choices that must become one concrete value before the text parses
 * as JSON.
 */
using System;

namespace AIBoxCmdList
{
    public class cmdList
    {
        /*command_NO-Reply  : No Json receiving from AI-Box after sending this command*/
        public string SetSystemReset_NOreply                        = "{\"Command\":\"SystemReset\"}";
        public string SetStandBy_NOreply                            = "{\"Command\":\"StandBy\"}";
        public string SetWakeUp_NOreply                             = "{\"Command\":\"WakeUp\"}";
        public string SetPowerOff_NOreply                           = "{\"Command\":\"ShutDown\"}";  //Power Off/Shutdown
        public string SetReboot_NOreply                             = "{\"Command\":\"Reboot\"}";
        /// <summary>
        /// Unlike its neighbours this name has no _NOreply suffix, so the suffix alone does not
        /// show whether a command replies.
        /// </summary>
        public string SetUpdateSWNow                                = "{\"Command\":\"UpdateSWNow\"}";   //No Reply
        public string SetUpdateSWLater_NOreply                      = "{\"Command\":\"UpdateSWLater\"}";
        /// <summary>
        /// Three literals are joined into one object with "Command" and "IPAddress"; the address is
        /// fixed in the text, so targeting another camera means changing this string.
        /// </summary>
        public string SetAddCamera                                  = "{\"Command\":\"AddCamera\","+"\"IPAddress\":\"192.168.4.78\""+"}";
        public string SetCameraConnect                              = "{\"Command\":\"CameraConnect\","+"\"IPAddress\":\"192.168.3.22\""+"}";
        public string SetCameraDisconnect                           = "{\"Command\":\"CameraDisconnect\","+"\"IPAddress\":\"192.168.3.22\""+"}";
        /// <summary>
        /// The "true/false" and "0/1" pieces show the allowed choices; exactly one must remain for
        /// the text to be valid JSON.
        /// </summary>
        public string SetCamAISetting_NOreply                       = "{\"Command\":\"SetCamAISetting\",\"IPAddress\":\"192.168.3.22\",\"IsAI_PeopleTrackingEnable\":true/false,\"AI_PeopleTrackingMode\":0/1}";
        public string SetStartVideoStreaming                        = "{\"Command\":\"StartVideoStreaming\"}";
        public string SetStopVideoStreaming                         = "{\"Command\":\"StopVideoStreaming\"}";
        /// <summary>
        /// Four independent placeholders, WW, XX, YY and ZZ, stand in for the crop flag and the
        /// format, layout and switching values.
        /// </summary>
        public string SetVideoOutputSetting                         = "{\"Command\":\"SetVideoOutputSetting\",\"IsCrop\":WW,\"OutputFormat\":XX,\"OutputLayout\":YY,\"SwitchingMode\":ZZ}";
        /*command_NO-Reply  : No Json receiving from AI-Box after sending this command*/
        public string SetSettingMode_ON_NOreply                     = "{\"Command\":\"SetSettingMode\",\"Status\":true}";
        public string SetSettingMode_OFF_NOreply                    = "{\"Command\":\"SetSettingMode\",\"Status\":false}";
        /// <summary>
        /// The resolution is sent as one quoted string joining width and height with an asterisk,
        /// e.g. "1920*1080", not as two numbers.
        /// </summary>
        public string SetVideoResolution1080P_NOreply               = "{\"Command\":\"SetVideoResolution\",\"VideoResolution\":\"1920*1080\"}";
        public string SetVideoResolution720P_NOreply                = "{\"Command\":\"SetVideoResolution\",\"VideoResolution\":\"1280*720\"}";
        /// <summary>
        /// The frame rate is a bare number; the four fps fields differ only in that number: 60, 50,
        /// 30 or 25.
        /// </summary>
        public string SetVideoFps_60_NOreply                        = "{\"Command\":\"SetVideoFps\",\"VideoFps\":60}";
        public string SetVideoFps_50_NOreply                        = "{\"Command\":\"SetVideoFps\",\"VideoFps\":50}";
        public string SetVideoFps_30_NOreply                        = "{\"Command\":\"SetVideoFps\",\"VideoFps\":30}";
        public string SetVideoFps_25_NOreply                        = "{\"Command\":\"SetVideoFps\",\"VideoFps\":25}";
        public string SetSoundNumbers_NOreply                       = "{\"Command\":\"SetSoundNumbers\",\"SoundNumbers\":XX}";  //Need exit dialog on touch panel first before any SetS gound operations (since software v3.0.0_22869b1)
        /// <summary>
        /// The device index, address and port sit in a nested "SoundSetting" object, while the tab
        /// index stays at the top level.
        /// </summary>
        public string SetSoundSetting_NOreply                       = "{\"Command\":\"SetSoundSetting\",\"SoundTabIndex\":XX,\"SoundSetting\":{\"SoundDeviceIndex\":XX,\"IPAddress\":\"192.168.11.20\",\"Port\":XXXX}}";
        /// <summary>
        /// Two literals are joined; "BackToHomeSwitchCamera" is the only filled value here, a
        /// quoted "All", and the other five advance settings are placeholders.
        /// </summary>
        public string SetSoundAdvanceSetting_NOreply                = "{\"Command\":\"SetSoundAdvanceSetting\",\"SoundTabIndex\":XX,"+"\"SoundAdvanceSetting\":{\"TimeToTriggerPreset\":XX,\"AudioTriggerLevel\":XXX,\"BackToHomeTime\":XX,\"BackToHomeSwitchCamera\":\"All\",\"BackToHomePos\":XX,\"BackToHomePreset\":XXX}}";
        /// <summary>
        /// Both arrays hold eight entries indexed 0 through 7; every azimuth range here runs From
        /// -70 To -50, and only "SoundTabIndex" is a placeholder.
        /// </summary>
        public string SetSoundCamMap_NOreply                        = "{\"Command\":\"SetSoundCamMap\",\"SoundTabIndex\":XX,\"SoundCamMap\":{\"PresetLinkMap\":{\"MapArray\":[{\"PosIndex\":0,\"Camera\":\"VC-A61P(192.168.3.14)\",\"Preset\":1},{\"PosIndex\":1,\"Camera\":\"VC-A61P(192.168.3.14)\",\"Preset\":-1},{\"PosIndex\":2,\"Camera\":\"VC-A61P(192.168.3.14)\",\"Preset\":-1},{\"PosIndex\":3,\"Camera\":\"-1\",\"Preset\":2},{\"PosIndex\":4,\"Camera\":\"-1\",\"Preset\":2},{\"PosIndex\":5,\"Camera\":\"-1\",\"Preset\":2},{\"PosIndex\":6,\"Camera\":\"-1\",\"Preset\":2},{\"PosIndex\":7,\"Camera\":\"-1\",\"Preset\":2}]},\"AzimuthRange\":{\"RangeArray\":[{\"RangeIndex\":0,\"From\":-70,\"To\":-50},{\"RangeIndex\":1,\"From\":-70,\"To\":-50},{\"RangeIndex\":2,\"From\":-70,\"To\":-50},{\"RangeIndex\":3,\"From\":-70,\"To\":-50},{\"RangeIndex\":4,\"From\":-70,\"To\":-50},{\"RangeIndex\":5,\"From\":-70,\"To\":-50},{\"RangeIndex\":6,\"From\":-70,\"To\":-50},{\"RangeIndex\":7,\"From\":-70,\"To\":-50}]}}}";
        /// <summary>
        /// Sits among the no-reply commands, yet its name lacks the _NOreply suffix.
        /// </summary>
        public string SetSoundConnect                               = "{\"Command\":\"SoundConnect\",\"SoundTabIndex\":XX}";  //This command is for the new software version. v9.12-3.0.0_aibox_ A. This cmd will output error Json for 3.0.0beta version
        public string SetSoundDisConnect_NOreply                    = "{\"Command\":\"SoundDisconnect\",\"SoundTabIndex\":XX}";  //This command is for the new software version. v9.12-3.0.0_aibox_ A. This version will return error Json for older versions (beta?)
        public string SetExportConfig_NOreply                       = "{\"Command\":\"ExportConfig\"}";
        /// <summary>
        /// "Method" carries a 0/1 choice, while the address, netmask and gateway are fixed dotted
        /// strings inside the nested "Network" object.
        /// </summary>
        public string SetNetworkSetting_NOreply                     = "{\"Command\":\"SetNetworkSetting\",\"Network\":{\"Method\":0/1,\"Address\":\"192.168.100.201\",\"Netmask\":\"255.255.255.0\",\"Gateway\":\"192.168.100.1\"}}";
        /// <summary>
        /// Three booleans under "AutoConnection" each carry a true/false choice; "Language" and
        /// "AutoSaveInterval" are fixed at 0 and 30.
        /// </summary>
        public string SetSystemSetting_NOreply                      = "{\"Command\":\"SetSystemSetting\",\"System\":{\"Language\":0,\"AutoConnection\":{\"MicrophoneDevice\":true/false,\"Camera\":true/false,\"VideoOutput\":true/false},\"AutoSaveInterval\":30}}";
        /*command_NO-Reply  : No Json receiving from AI-Box after sending this command*/
        public string SetPanTiltStart_NOreply                       = "{\"Command\":\"SetPanTiltStart\",\"IPAddress\":\"usb-fc880000.usb-1\",\"Direction\":\"LeftUp\"}";   //N-Y-Z
        public string SetPanTiltStop_NOreply                        = "{\"Command\":\"SetPanTiltStop\",\"IPAddress\":\"usb-fc880000.usb-1\"}";  //Y-Y-Z
        public string SetPanTiltHome_NOreply                        = "{\"Command\":\"SetPanTiltHome\",\"IPAddress\":\"usb-fc880000.usb-1\"}";  //N-Y-Z
        /// <summary>
        /// This call, save and reset share one shape and differ only in the "Command" name; XXX is
        /// the preset number.
        /// </summary>
        public string SetToCallPreset_NOreply                       = "{\"Command\":\"SetToCallPreset\",\"IPAddress\":\"usb-fc880000.usb-1\",\"Preset\":XXX}"; //N-Y-W-Z
        public string SetToSavePreset_NOreply                       = "{\"Command\":\"SetToSavePreset\",\"IPAddress\":\"usb-fc880000.usb-1\",\"Preset\":XXX}";  //N-Y-Z

        public string SetToResetPreset_NOreply                      = "{\"Command\":\"SetToResetPreset\",\"IPAddress\":\"usb-fc880000.usb-1\",\"Preset\":XXX}";  //N-Y-Y-Z (v3.0.0) Status : Confirmed (2023/06/22)
        /// <summary>
        /// The slash sits between two quoted strings, so the text becomes valid JSON only once one
        /// of "Auto" or "Manual" is kept.
        /// </summary>
        public string SetFocusMode_NOreply                          = "{\"Command\":\"SetFocusMode\",\"IPAddress\":\"usb-fc880000.usb-1\",\"Mode\":\"Auto\"/\"Manual\"}";   //N-Y-Z
        public string SetFocusStart_NOreply                         = "{\"Command\":\"SetFocusStart\",\"IPAddress\":\"usb-fc880000.usb-1\",\"Direction\":\"Far\"/\"Near\"}";  //N-Y-Z
        /// <summary>
        /// Focus and zoom each come as a start command carrying a direction and a stop command
        /// carrying only the device.
        /// </summary>
        public string SetFocusStop_NOreply                          = "{\"Command\":\"SetFocusStop\",\"IPAddress\":\"usb-fc880000.usb-1\"}";  //Y-Y-Z
        public string SetZoomStart_NOreply                          = "{\"Command\":\"SetZoomStart\",\"IPAddress\":\"usb-fc880000.usb-1\",\"Direction\":\"In\"/\"Out\"}";    //N-Y-Z
        public string SetZoomStop_NOreply                           = "{\"Command\":\"SetZoomStop\",\"IPAddress\":\"usb-fc880000.usb-1\"}";  //Y-Y-Z

        public string SetPanFlip_NOreply                            = "{\"Command\":\"SetPanFlip\",\"IPAddress\":\"usb-fc880000.usb-1\",\"IsFlip\":true/false}";
        /// <summary>
        /// "Type" offers four numeric choices, 0 through 3.
        /// </summary>
        public string SetMirrorFlip_NOreply                         = "{\"Command\":\"SetMirrorFlip\",\"IPAddress\":\"usb-fc880000.usb-1\",\"Type\":0/1/2/3}";
        /// <summary>
        /// Save and load use the same "Name" placeholder; load has no _NOreply suffix.
        /// </summary>
        public string SetSaveAsProfile_NOreply                      = "{\"Command\":\"SaveAsProfile\",\"Name\":\"XXXXX\"}";   //N-Y-Z
        public string SetLoadProfile                                = "{\"Command\":\"LoadProfile\",\"Name\":\"XXXXX\"}";
        /*command_GET statement  : Command what will return JSON after executed*/
        public string GetKeepAlive                                  = "{\"Command\":\"KeepAlive\"}";
        public string GetCurrentVersion                             = "{\"Command\":\"GetCurrentVersion\"}";
        public string GetCheckSWVersion                             = "{\"Command\":\"CheckSWVersion\"}";
        public string GetSearchCamera                               = "{\"Command\":\"SearchCamera\"}";
        /// <summary>
        /// Reads back the settings that SetCamAISetting writes, using the same fixed address.
        /// </summary>
        public string GetCamAISetting                               = "{\"Command\":\"GetCamAISetting\",\"IPAddress\":\"192.168.3.22\"}";
        public string GetVideoResolution                            = "{\"Command\":\"GetVideoResolution\"}";
        public string GetVideoFps                                   = "{\"Command\":\"GetVideoFps\"}";
        public string GetVideoOutputSetting                         = "{\"Command\":\"GetVideoOutputSetting\"}";
        public string GetSoundNumbers                               = "{\"Command\":\"GetSoundNumbers\"}";
        /// <summary>
        /// Each sound query needs the tab index filled in; GetSoundDevicePort also needs a device
        /// index.
        /// </summary>
        public string GetSoundSetting                               = "{\"Command\":\"GetSoundSetting\",\"SoundTabIndex\":XX}";
        public string GetSoundDevicePort                            = "{\"Command\":\"GetSoundDevicePort\",\"SoundTabIndex\":XX,\"SoundDeviceIndex\":XX}";
        public string GetSoundAdvanceSetting                        = "{\"Command\":\"GetSoundAdvanceSetting\",\"SoundTabIndex\":XX}";
        public string GetSoundCamMap                                = "{\"Command\":\"GetSoundCamMap\",\"SoundTabIndex\":XX}";
        /// <summary>
        /// Grouped with the JSON-returning commands although its command name has no Get prefix.
        /// </summary>
        public string GetImportConfig                               = "{\"Command\":\"ImportConfig\"}";
        public string GetNetworkSetting                             = "{\"Command\":\"GetNetworkSetting\"}";
        public string GetSystemSetting                              = "{\"Command\":\"GetSystemSetting\"}";
        public string GetSettingMode                                = "{\"Command\":\"GetSettingMode\"}";
        /// <summary>
        /// These three query the focus mode, mirror flip type and pan flip set by the matching Set
        /// commands, addressed to the same device path.
        /// </summary>
        public string GetFocusMode                                  = "{\"Command\":\"GetFocusMode\",\"IPAddress\":\"usb-fc880000.usb-1\"}";
        public string GetMirrorFlipType                             = "{\"Command\":\"GetMirrorFlipType\",\"IPAddress\":\"usb-fc880000.usb-1\"}";
        public string GetPanFlip                                    = "{\"Command\":\"GetPanFlip\",\"IPAddress\":\"usb-fc880000.usb-1\"}";
        /// <summary>
        /// Lists profiles, the names that SetLoadProfile and SetSaveAsProfile use in their "Name"
        /// field.
        /// </summary>
        public string GetAllProfile                                 = "{\"Command\":\"GetAllProfile\"}";
        
    }
}
