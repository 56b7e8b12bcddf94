// Plain stand-in for the AI video box, a device that can't be had here. It keeps the box's state
// and answers the JSON commands of src/AIBoxCmdList/cmdList.cs from it: Get commands and KeepAlive
// reply {"Command":"<name>", ...}; Set commands change the state and reply nothing; text that isn't
// a JSON command, or a command it doesn't know, gets {"Command":..., "Error":...}.
using System;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace AIBoxStandIn
{
    public class AIBox
    {
        public const string Version = "3.0.0";
        public const int MicrophoneCount = 16;
        // A microphone takes this long to connect; until then it is reported disconnected.
        public static readonly TimeSpan ConnectTime = TimeSpan.FromSeconds(3);

        class Microphone
        {
            public string IPAddress = "";
            public int Port;
            public bool IsConnect;
            public string ConnectActionStatus = "Disconnected";   // Disconnected, Connected or Failed
            public DateTime ConnectDoneAt;   // when the last SoundConnect's outcome shows
        }

        // Everything SystemReset puts back, with its defaults.
        class Settings
        {
            public bool IsStartStreaming;
            public int OutputFormat = 1;
            public bool IsCrop;
            public int OutputLayout;
            public int SwitchingMode;
            public bool SettingMode;
            public string VideoResolution = "1920*1080";
            public int VideoFps = 30;
            public bool IsStandBy;
            public Microphone[] Microphones = new Microphone[MicrophoneCount];

            public Settings()
            {
                for (int i = 0; i < MicrophoneCount; i++) Microphones[i] = new Microphone();
            }
        }

        Settings settings = new Settings();

        /// <summary>
        /// Handles one message; returns the reply, or null when the command gets none.
        /// dropLink is set for Reboot and ShutDown, after which the box closes the link.
        /// </summary>
        public string Handle(string message, out bool dropLink)
        {
            dropLink = false;
            string command = null;
            try
            {
                JsonElement json = JsonDocument.Parse(message).RootElement;
                command = json.GetProperty("Command").GetString();
                return Run(command, json, ref dropLink);
            }
            catch (Exception e)   // not JSON, a field missing or of the wrong kind, no such microphone
            {
                return Reply(command, new JsonObject { ["Error"] = e.Message });
            }
        }

        string Run(string command, JsonElement json, ref bool dropLink)
        {
            Settings s = settings;
            Microphone TabMicrophone() => s.Microphones[json.GetProperty("SoundTabIndex").GetInt32()];
            switch (command)
            {
                case "GetCurrentVersion":
                    return Reply(command, new JsonObject { ["Version"] = Version });
                case "KeepAlive":
                    return Reply(command, new JsonObject { ["IsStandBy"] = s.IsStandBy });
                case "GetVideoOutputSetting":
                    return Reply(command, new JsonObject
                    {
                        ["IsStartStreaming"] = s.IsStartStreaming,
                        ["OutputFormat"] = s.OutputFormat,
                        ["IsCrop"] = s.IsCrop,
                        ["OutputLayout"] = s.OutputLayout,
                        ["SwitchingMode"] = s.SwitchingMode
                    });
                case "GetSettingMode":
                    return Reply(command, new JsonObject { ["Status"] = s.SettingMode });
                case "GetVideoResolution":
                    return Reply(command, new JsonObject { ["VideoResolution"] = s.VideoResolution });
                case "GetVideoFps":
                    return Reply(command, new JsonObject { ["VideoFps"] = s.VideoFps });
                case "GetSoundSetting":
                    {
                        int tab = json.GetProperty("SoundTabIndex").GetInt32();
                        Microphone mic = s.Microphones[tab];
                        bool connecting = DateTime.UtcNow < mic.ConnectDoneAt;
                        return Reply(command, new JsonObject
                        {
                            ["SoundTabIndex"] = tab,
                            ["SoundSetting"] = new JsonObject { ["SoundDeviceIndex"] = tab, ["IPAddress"] = mic.IPAddress, ["Port"] = mic.Port },
                            ["IsConnect"] = mic.IsConnect && !connecting,
                            ["ConnectActionStatus"] = connecting ? "Disconnected" : mic.ConnectActionStatus
                        });
                    }
                case "StartVideoStreaming":
                case "StopVideoStreaming":
                    s.IsStartStreaming = command == "StartVideoStreaming";
                    return null;
                case "SetVideoOutputSetting":
                    s.IsCrop = json.GetProperty("IsCrop").GetBoolean();
                    s.OutputFormat = json.GetProperty("OutputFormat").GetInt32();
                    s.OutputLayout = json.GetProperty("OutputLayout").GetInt32();
                    s.SwitchingMode = json.GetProperty("SwitchingMode").GetInt32();
                    return null;
                case "SetSettingMode":
                    s.SettingMode = json.GetProperty("Status").GetBoolean();
                    return null;
                case "SetVideoResolution":
                    s.VideoResolution = json.GetProperty("VideoResolution").GetString();
                    return null;
                case "SetVideoFps":
                    s.VideoFps = json.GetProperty("VideoFps").GetInt32();
                    return null;
                case "SetSoundSetting":
                    {
                        Microphone mic = TabMicrophone();
                        JsonElement setting = json.GetProperty("SoundSetting");
                        mic.IPAddress = setting.GetProperty("IPAddress").GetString();
                        mic.Port = setting.GetProperty("Port").GetInt32();
                        return null;
                    }
                case "SoundConnect":
                    {
                        // A microphone is found only where the tab has an address.
                        Microphone mic = TabMicrophone();
                        mic.IsConnect = mic.IPAddress != "";
                        mic.ConnectActionStatus = mic.IsConnect ? "Connected" : "Failed";
                        mic.ConnectDoneAt = DateTime.UtcNow + ConnectTime;
                        return null;
                    }
                case "SoundDisconnect":
                    {
                        Microphone mic = TabMicrophone();
                        mic.IsConnect = false;
                        mic.ConnectActionStatus = "Disconnected";
                        return null;
                    }
                case "StandBy":
                case "WakeUp":
                    s.IsStandBy = command == "StandBy";
                    return null;
                case "SystemReset":
                    settings = new Settings();
                    return null;
                case "Reboot":
                case "ShutDown":
                    dropLink = true;
                    return null;
                default:
                    return Reply(command, new JsonObject { ["Error"] = "Unknown command" });
            }
        }

        static string Reply(string command, JsonObject fields)
        {
            fields.Insert(0, "Command", command);
            return fields.ToJsonString();
        }
    }
}
