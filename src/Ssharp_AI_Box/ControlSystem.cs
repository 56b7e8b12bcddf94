using System;
using System.Linq;
using System.Text;
using Crestron.SimplSharp;                          	// For Basic SIMPL# Classes
using Crestron.SimplSharpPro;                       	// For Basic SIMPL#Pro classes
using Crestron.SimplSharpPro.CrestronThread;        	// For Threading
using Crestron.SimplSharpPro.Diagnostics;		    	// For System Monitor Access
using Crestron.SimplSharpPro.DeviceSupport;         	// For Generic Device Support
using Crestron.SimplSharpPro.UI;
using System.Text.RegularExpressions;
using Crestron.SimplSharpPro.DM;
using AIBoxCmdList;
using WebSocket;

namespace Ssharp_AI_Box
{
    public class ControlSystem : CrestronControlSystem
    {
        // version 1.0.0 : 240422  First release  for Apex Gen1
        public const string plugInVersion = "1.0.0"; 


        /// <summary>
        /// ControlSystem Constructor. Starting point for the SIMPL#Pro program.
        /// Use the constructor to:
        /// * Initialize the maximum number of threads (max = 400)
        /// * Register devices
        /// * Register event handlers
        /// * Add Console Commands
        /// 
        /// Please be aware that the constructor needs to exit quickly; if it doesn't
        /// exit in time, the SIMPL#Pro program will exit.
        /// 
        /// You cannot send / receive data in the constructor
        /// </summary>
        public const string default_URL = "ws://192.168.100.100";
        public const uint default_port = 9487;
        public const uint Xpanel_IPID = 0xA1;
        AIBoxCmdList.cmdList cmdlist = new AIBoxCmdList.cmdList();
        WebSocket.MyWebSocket webSocketClient = new WebSocket.MyWebSocket();
        XpanelForSmartGraphics userInterface;
        bool IsWSConnected = false;
        string strShowOnLabel = "";
        string res;
        string result;
        string key;
        string val;
        string cmd;
        uint microphoneSelection = 20;
        bool  activeEnableButton = true;  // flag for Enable button to enable or disable when button is pressed

        bool microphoneConStatus = false;
        public ControlSystem()
            : base()
        {
            // Caps user threads for this program at 20.
            Thread.MaxNumberOfUserThreads = 20;

            // initial interface press button event
            userInterface = new XpanelForSmartGraphics(Xpanel_IPID, this);
            userInterface.SigChange += new SigEventHandler(userInterface_SigChange);
            eDeviceRegistrationUnRegistrationResponse registration = userInterface.Register();
            if (registration != eDeviceRegistrationUnRegistrationResponse.Success)   //check Xpanel is registed or not
            {
                debugPrint(string.Format("userInterface failed registration. Cause: {0}", userInterface.RegistrationFailureReason));
            }
            else
            {
                debugPrint("===== Control System Start ================");
            }

            // set default String value for initial interface run
            userInterface.StringInput[2].StringValue = default_URL.Replace("ws://", "");
            userInterface.StringInput[3].StringValue = default_port.ToString();
            userInterface.StringInput[10].StringValue = formatIndirectText("center", 25, "Disconnected", "red");

            // page initial
            initialization();
        }

        /// <summary>
        /// Resets the panel to its disconnected default: the start page, blank feedback labels, no
        /// microphone selected, and the command buttons disabled. Join 51, which enables the
        /// connect button, is re-enabled last.
        /// </summary>
        public void initialization()
        {
            // Page init
            showPage(104);

            userInterface.StringInput[10000].StringValue = "";
            userInterface.StringInput[10001].StringValue = "";
            userInterface.StringInput[10002].StringValue = "";
            userInterface.StringInput[10003].StringValue = "";
            userInterface.StringInput[10004].StringValue = "";

            userInterface.StringInput[10100].StringValue = "";
            userInterface.StringInput[10101].StringValue = "";
            userInterface.StringInput[10102].StringValue = "";
            userInterface.StringInput[10103].StringValue = "";

            userInterface.StringInput[10200].StringValue = "";
            userInterface.StringInput[10201].StringValue = "";
            userInterface.StringInput[10202].StringValue = "";
            userInterface.StringInput[10203].StringValue = "";

            userInterface.StringInput[10400].StringValue = "";
            userInterface.StringInput[10401].StringValue = formatIndirectText("left", 25, plugInVersion, "black");
            showMicSelection(10240);

            updateWebSocketConnectionUI(false, true);
            IsWSConnected = false;

            EnableDisableButtons(false);

            userInterface.BooleanInput[51].BoolValue = true;
        }

        /// <summary>
        /// Enables or disables every command button on the LAN, system, sound and power pages as a
        /// group. The join ranges must match the panel layout.
        /// </summary>
        public void EnableDisableButtons( bool val)
        {
            for (uint i = 10051; i <= 10055; i++)
            {
                userInterface.BooleanInput[i].BoolValue = val;   // Lan setting page
            }

            for (uint i = 10151; i <= 10161; i++)
            {
                userInterface.BooleanInput[i].BoolValue = val;   // system setting page
            }

            for (uint i = 10251; i <= 10268; i++)
            {
                userInterface.BooleanInput[i].BoolValue = val;  // sound setting page
            }

            for (uint i = 10451; i <= 10458; i++)
            {
                userInterface.BooleanInput[i].BoolValue = val;  // system setting page
            }
            if (val)
            {
                // Join 10455 falls inside the 10451 to 10458 range enabled above, so it has to be
                // switched back off afterwards.
                userInterface.BooleanInput[10455].BoolValue = false;  // hold status button should not enable when  connect to AI-Box
                // Indices above 15 mean no microphone is selected, so the sound Connect and Get
                // buttons stay disabled even while connected.
                if (microphoneSelection > 15)  // sound setting should be disable when no microphone selected
                {
                    userInterface.BooleanInput[10267].BoolValue = false;  // Sound Connect/Disconnect it Button
                    userInterface.BooleanInput[10268].BoolValue = false;  // Sound setting Get Button
                }
            }

        }

        public void ShowOnLabel(string str)
        {
            // Newlines are converted to CR for the panel label.
            strShowOnLabel = str.Replace("\n", "\r");
            userInterface.StringInput[5].StringValue = strShowOnLabel;
        }

        static public void debugPrint(string str)
        {
            CrestronConsole.PrintLine(str + "\r\n\r\n");
        }

        public void showCmdBytes(string str_Cmd)
        {
            byte[] str_bytes = System.Text.Encoding.UTF8.GetBytes(str_Cmd);
            foreach (byte i in str_bytes)
            {
                debugPrint(i.ToString());
            }
        }

        /// <summary>
        /// Builds the panel's rich-text markup. The names white, green, red and black map to hex
        /// codes. Any other value is inserted as-is after '#', so it must already be a six-digit
        /// hex string.
        /// </summary>
        public string formatIndirectText(string align, byte fontSize, string msg, string color)
        {
            if (color == "white") { color = "ffffff"; }
            else if (color == "green") { color = "008000"; }
            else if (color == "red") { color = "FF0000"; }
            else if (color == "black") { color = "000000"; }
            return "<P align='" + align + "'><FONT size='" + fontSize + "' face='Arial' color='#" + color + "'>" + msg + "</FONT></P>";
        }

        public bool CheckWebSocketConnection(bool strSendToLabel)
        {
            bool state = webSocketClient.WSConnectStatus();
            updateWebSocketConnectionUI(state, strSendToLabel);
            return state; 
        }
        public void updateWebSocketConnectionUI(bool WSConnectStatus, bool strSendToLabel)
        {
            if (WSConnectStatus)
            {
                if (strSendToLabel) debugPrint("WebSocket Connected");

                userInterface.StringInput[10].StringValue = formatIndirectText("center", 25, "Connected", "green");

                userInterface.StringInput[1].StringValue = formatIndirectText("center", 20, "Disconnect", "white");
                userInterface.BooleanInput[1].BoolValue = true; //btn connect is turned on to trigger color of toggle button from "Green"(OFF) to "White"(ON)
                IsWSConnected = true;
            }
            else  // if We got WebSocket Disconnected Msg
            {
                if (strSendToLabel) debugPrint("WebSocket Disconnected");

                userInterface.StringInput[10].StringValue = formatIndirectText("center", 25, "Disconnected", "red");

                userInterface.StringInput[1].StringValue = formatIndirectText("center", 20, "Connect", "white");
                userInterface.BooleanInput[1].BoolValue = false; //btn connect is turned off to trigger color of toggle button from "White" (ON) to "Grey"(OFF) 
                IsWSConnected = false;
            }
        }


        public static string ReplaceAllWhitespace(string input)
        {
            return input.Replace(" ", "");  //replace all spaces
        }

        public void ConnectAI()
        {
            //Disconnect websocket first, if any previous one
            webSocketClient.DisconnectWebSocket();
            CheckWebSocketConnection(true);

            string str_url;
            uint str_port;

            // if any string is omitted, then use default. 
            if (userInterface.StringOutput[2].StringValue == "") { str_url = default_URL; } //use defualt URL
                else str_url = ReplaceAllWhitespace("ws://" + userInterface.StringOutput[2].StringValue);  //use user defined URL, remove all whitespace.

            // if user input is blank, then use default
            userInterface.StringInput[2].StringValue = str_url.Replace("ws://", "");  //display pure URL

            if (userInterface.StringOutput[3].StringValue == "") { str_port = default_port; } //use default port
            else if (UInt16.TryParse(ReplaceAllWhitespace(userInterface.StringOutput[3].StringValue), out ushort port)) str_port = port;  // use user input port number ,remove all whitespace.
            else
            {
                //************ Not a port number: no connection is tried *****
                userInterface.StringInput[10].StringValue = formatIndirectText("center", 20, "Connection Failed", "red");
                return;
            }

            debugPrint("Try to connect " + str_url + " : " + str_port + " ... please wait (max 2 min) ... \r\n");

            // Connect blocks until it succeeds or times out, so this label is the only feedback
            // the user gets while waiting.
            userInterface.StringInput[10].StringValue = formatIndirectText("center", 20, "Connecting...(max 2 min)", "red"); // This string feedback can be replaced if connection is established in less than 2-min


            result = webSocketClient.Connect(str_url, str_port);   // start connecting

            debugPrint(result);
            // The connect call reports its outcome as text, and success is recognised only by this
            // exact string.
            if (result == "Websocket connected")
            {
                ///**** Successfully connected ********
                IsWSConnected = true;

                bool state = CheckWebSocketConnection(false);

                if (state)                
                {
                    //  Init page value depends on Aibox setting
                    activeEnableButton = false;   // disable polling enable button

                    getCurrentVersion();
                    getVideoOutputSetting();
                    getSettingMode();
                    getVideoResolution();
                    // Resolution and frame rate are read into the labels here, before the buttons
                    // are enabled, so the panel never offers controls with blank state.
                    getVideoFps();

                    activeEnableButton = true;   // enable polling enable button
                    EnableDisableButtons(true);
                }

            }
            else
            {
                //************ Connection failed *****
                userInterface.StringInput[10].StringValue = formatIndirectText("center", 20, "Connection Failed", "red");
                userInterface.StringInput[1].StringValue = formatIndirectText("center", 20, "Connect", "white");

                IsWSConnected = false;
            }
        }


        /// <summary>
        /// Only one page flag in joins 100 to 120 is true at a time. A number outside that range
        /// would leave every page in the range hidden.
        /// </summary>
        public void showPage(uint Number)
        {
            for (byte i = 100; i <= 120; i++)  // page number 100~120
            {
                userInterface.BooleanInput[i].BoolValue = false;
            }
            userInterface.BooleanInput[Number].BoolValue = true;

        }

        /// <summary>
        /// Button joins 10222 to 10237 map to microphone indices 0 to 15. For example, join 10225
        /// gives index 3, which is substituted for "XX" in the sound commands. Passing 10240 at
        /// initialization gives index 18. That sets join 10240 itself, and index 18 marks "no
        /// microphone selected" for EnableDisableButtons.
        /// </summary>
        public void showMicSelection(uint Number)
        {
            for (uint i = 10222; i <= 10237; i++)  // microphone selection 10222~10237
            {
                userInterface.BooleanInput[i].BoolValue = false;
            }
            userInterface.BooleanInput[Number].BoolValue = true;

            microphoneSelection = Number - 10222;  

            userInterface.BooleanInput[10267].BoolValue = true;  // BtnSetConnect   
            userInterface.BooleanInput[10268].BoolValue = true;  // BtnGetSndSetting
        }


        ///////////////////////////////////////////////////////////////// 
        //**** Json String Manipulations: find JSON Value in a string  ******/
        public string findValueInJSON(string originalString, string key)
        {
            originalString = originalString.ToLower();
            key = key.ToLower();
            // The lazy group stops at the first comma, so a value that contains a comma would be
            // cut short.
            string pattern = string.Format(@"{0}:(.*?),", key);
            // Fallback for the last key in the object, which has no trailing comma. Here the whole
            // remainder after the key is taken, and the colon prefix and commas are stripped
            // below.
            string end = string.Format(@"{0}:(.*?).*", key);

            originalString = originalString.Replace(" ", "");
            originalString = originalString.Replace("\r", "");
            originalString = originalString.Replace("\n", "");
            originalString = originalString.Replace("\"", "");
            originalString = originalString.Replace("}", "");

            Match matchString = Regex.Match(originalString, pattern);  // search the "pattern" in originalString           
            // Writes the shared field result, which the button handlers also use for their own
            // replies.
            result = matchString.ToString();  // convert type "Match" to string
            // An empty match means either that the key is the last one or that it is absent. If it
            // is absent, both patterns fail and an empty string is returned.
            if (result == "")
            {
                matchString = Regex.Match(originalString, end);  // search the "pattern" in originalString
                result = matchString.ToString();  // convert type "Match" to string
            }

            result = result.Replace(key + ":", "");
            result = result.Replace(",", "");

            debugPrint("parsed Key : " + key + " => value : " + result);
            return result;
        }


        /// <summary>
        /// Every command from the UI goes through here. It greys out all page buttons while the
        /// blocking send runs, then restores them. When a caller has cleared activeEnableButton,
        /// the toggling is skipped so that a batch of commands does not re-enable the buttons in
        /// between.
        /// </summary>
        public string SendAndReceiveCmd(string cmd, bool toReceive)
        {
            if (activeEnableButton) EnableDisableButtons(false);

            if (IsWSConnected)  // when the device is connected
            {
                // Stores the reply in the shared field res as well as returning it. Some handlers
                // read res after calling this without taking the return value.
                res = webSocketClient.SingleSendAndReceive(cmd, toReceive);

                // These exact strings come back from the client when the link has dropped.
                // Matching either one marks the session as disconnected, so later calls
                // short-circuit to "Device didn't connect".
                if ((res == "AI-Box is Disconnected") || (res == "Error : check cable & Reconnect"))  // when Aibox is disconnected, showing disconnected message
                {
                    userInterface.StringInput[10].StringValue = formatIndirectText("center", 20, "Connection Failed", "red");
                    userInterface.StringInput[1].StringValue = formatIndirectText("center", 20, "Connect", "white");
                    userInterface.BooleanInput[1].BoolValue = false;
                    IsWSConnected = false;
                }
            }
            else
            {
                res = "Device didn't connect";
                userInterface.StringInput[10].StringValue = formatIndirectText("center", 20, res, "red");
            }

            if (activeEnableButton) EnableDisableButtons(true);
            return res;
        }

        public void UserCmd_SendAndReceive()
        {
            string res;
            // Get command from textbox 
            string sendUserCmd = userInterface.StringOutput[4].StringValue;

            // if WebSocket is connected we can send command
            if (CheckWebSocketConnection(true))
            {
                res = webSocketClient.SingleSendAndReceive(sendUserCmd, true);
            }
            else
            {
                if (sendUserCmd == "") res = "Please Type Cmd ...";
                else res = "Please Connect Websocket First ...";
            }
            debugPrint(res);
        }



        // Update Video Output interface and value regarding the received value from Aibox
        public void updateVideoOutUI(string key, string val)
        {
            if (key == "IsCrop")
            {
                if (val == "true") userInterface.StringInput[10004].StringValue = "ON";
                else userInterface.StringInput[10004].StringValue = "OFF";
            }
            else if (key == "IsStartStreaming")
            {
                if (val == "true") userInterface.StringInput[10000].StringValue = "Start";
                else userInterface.StringInput[10000].StringValue = "Stop";
            }
            else if (key == "OutputFormat")
            {
                // Any value other than 0, 1 or 2 leaves the previous format label unchanged.
                if (val == "0") userInterface.StringInput[10001].StringValue = "UVC";
                else if (val == "1") userInterface.StringInput[10001].StringValue = "HDMI";
                else if (val == "2") userInterface.StringInput[10001].StringValue = "UVC + HDMI";
            }
            else if (key == "OutputLayout")
            {
                if (val == "0")
                {
                    userInterface.StringInput[10002].StringValue = "Cross";
                    userInterface.BooleanInput[10025].BoolValue = true;    // enable Layout setting page flag
                    userInterface.BooleanInput[10026].BoolValue = true;
                }
                else
                {
                    userInterface.StringInput[10002].StringValue = "PBP";
                    userInterface.BooleanInput[10025].BoolValue = false;    // disable Layout setting page flag
                    userInterface.BooleanInput[10026].BoolValue = false;

                    userInterface.StringInput[10004].StringValue = "";  // empty IsCrop string feedback
                }

            }
            else if (key == "SwitchingMode")
            {
                if (val == "0")  // always On
                {
                    userInterface.StringInput[10003].StringValue = "ON";
                    userInterface.BooleanInput[10019].BoolValue = false;   // disable time option page flag
                    userInterface.BooleanInput[10020].BoolValue = false;

                    userInterface.BooleanInput[10025].BoolValue = false;  //layout option off
                    userInterface.BooleanInput[10026].BoolValue = false;  //layout option off

                    userInterface.StringInput[10002].StringValue = "";  // empty layout string feedback
                    userInterface.StringInput[10004].StringValue = "";  // empty crop feedback
                }
                else
                {
                    userInterface.StringInput[10003].StringValue = "OFF";
                    userInterface.BooleanInput[10019].BoolValue = true;    // enable time option page flag 
                    userInterface.BooleanInput[10020].BoolValue = true;

                    // look after Layout setting
                    if (userInterface.StringInput[10002].StringValue == "Cross")
                    {
                        userInterface.BooleanInput[10025].BoolValue = true;    // enable Layout setting page flag
                        userInterface.BooleanInput[10026].BoolValue = true;
                    }
                    else
                    {
                        userInterface.BooleanInput[10025].BoolValue = false;    // disable Layout setting page flag
                        userInterface.BooleanInput[10026].BoolValue = false;

                        userInterface.StringInput[10004].StringValue = "";  //empty crop string
                    }

                }

            }

        }

        /// <summary>
        /// The labels are blanked first, so any field the reply does not update stays empty instead
        /// of showing a stale value.
        /// </summary>
        private void getVideoOutputSetting()
        {
            userInterface.StringInput[10000].StringValue = "";
            userInterface.StringInput[10001].StringValue = "";
            userInterface.StringInput[10002].StringValue = "";
            userInterface.StringInput[10003].StringValue = "";
            userInterface.StringInput[10004].StringValue = "";

            cmd = cmdlist.GetVideoOutputSetting;
            res = SendAndReceiveCmd(cmd, true);
            if (!((res == "AI-Box is Disconnected") || (res == "")))
            {
                key = "IsStartStreaming";
                val = findValueInJSON(res, key);
                updateVideoOutUI(key, val);

                key = "OutputFormat";
                val = findValueInJSON(res, key);
                updateVideoOutUI(key, val);

                key = "IsCrop";
                val = findValueInJSON(res, key);
                updateVideoOutUI(key, val);

                key = "OutputLayout";
                val = findValueInJSON(res, key);
                updateVideoOutUI(key, val);

                // SwitchingMode must be applied after OutputLayout. Its "OFF" branch reads the
                // layout label (10002) to decide whether the layout and crop controls are shown.
                key = "SwitchingMode";
                val = findValueInJSON(res, key);
                updateVideoOutUI(key, val);
            }
        }

        private void getSettingMode()
        {
            key = "Status";
            cmd = cmdlist.GetSettingMode;
            res = SendAndReceiveCmd(cmd, true);
            if ((res != "AI-Box is Disconnected") && (res != "")) 
            {
                val = findValueInJSON(res, key);
                if (val == "true") userInterface.StringInput[10100].StringValue = "ON";
                else userInterface.StringInput[10100].StringValue = "OFF";
            }
        }
        private void getVideoResolution()
        {
            key = "VideoResolution";
            cmd = cmdlist.GetVideoResolution;
            res = SendAndReceiveCmd(cmd, true);
            if ((res != "AI-Box is Disconnected") && (res != "")) 
            {
                val = findValueInJSON(res, key);
                // Any value other than "1920*1080" is shown as 720p, and that includes an empty
                // value from a missing key.
                if (val == "1920*1080") userInterface.StringInput[10102].StringValue = "1920 * 1080";
                else userInterface.StringInput[10102].StringValue = "1280 * 720";
            }

        }
        private void getVideoFps()
        {
            key = "VideoFps";
            cmd = cmdlist.GetVideoFps;
            res = SendAndReceiveCmd(cmd, true);
            if ((res != "AI-Box is Disconnected") && (res != "")) 
            {
                val = findValueInJSON(res, key);
                if (val == "60") userInterface.StringInput[10103].StringValue = "60";
                else if (val == "50") userInterface.StringInput[10103].StringValue = "50";
                else if (val == "30") userInterface.StringInput[10103].StringValue = "30";
                else userInterface.StringInput[10103].StringValue = "25";
            }

        }

        private void getCurrentVersion()
        {
            key = "Version";
            cmd = cmdlist.GetCurrentVersion;
            res = SendAndReceiveCmd(cmd, true);
            if (res != "AI-Box is Disconnected")
            {
                val = findValueInJSON(res, key);
                userInterface.StringInput[10400].StringValue = formatIndirectText("left", 25, val, "black");
            }
        }

        private bool GetSoundSettingInfo()
        {
            //*** Get Ip address ***

            cmd = cmdlist.GetSoundSetting;
            // "XX" in the command template is replaced by the microphone index 0 to 15. It would
            // be 18 if no microphone had been selected.
            cmd = cmd.Replace("XX", microphoneSelection.ToString());
            res = SendAndReceiveCmd(cmd, true);

            if (res != "AI-Box is Disconnected")
            {
                val = findValueInJSON(res, "IPAddress");
                userInterface.StringInput[10202].StringValue = val;
                val = findValueInJSON(res, "Port");
                userInterface.StringInput[10203].StringValue = val;
                val = findValueInJSON(res, "IsConnect");

                // Reads the value lowercased by findValueInJSON, so only "true" marks the
                // microphone as connected. A missing key counts as disconnected.
                if (val == "true")
                {
                    userInterface.StringInput[10201].StringValue = formatIndirectText("left", 20, "Connected", "green");
                    microphoneConStatus = true;
                }
                else
                {
                    userInterface.StringInput[10201].StringValue = formatIndirectText("left", 20, "Disconnected", "red");
                    microphoneConStatus = false;
                }

                return true;
            }
            else  // return false if aibox is disconnected
            {
                return false;
            }

        }

        /// <summary>
        /// Touch-panel press handler. It acts only on the rising edge of a Bool signal, and the
        /// release is ignored. Everything here runs on the signal-event thread, so the Sleep calls
        /// below hold up further presses until they return.
        /// </summary>
        void userInterface_SigChange(BasicTriList currentDevice, SigEventArgs args)
        {
            switch (args.Sig.Type)
            {
                case eSigType.Bool:  // Button events

                    // turn off false pulse
                    if (args.Sig.BoolValue)

                    {
                        if (args.Sig.Number == 1)   // Connect /Disconnect button
                        {

                            // The connect button is disabled while ConnectAI blocks, so repeated
                            // presses cannot start overlapping attempts.
                            userInterface.BooleanInput[51].BoolValue = false;   // Disable connect /Disconnect button

                            if (!IsWSConnected)  // connect button when web socket is not connected
                            {
                                ConnectAI();
                            }

                            else       // disconnect button when web socket is connected
                            {
                                string str_url;

                                if (userInterface.StringOutput[2].StringValue == "") { str_url = default_URL; } //use defualt URL
                                else str_url = ReplaceAllWhitespace("ws://" + userInterface.StringOutput[2].StringValue);  //use user defined URL, remove all whitespace.

                                // if user input is blank, then use default
                                userInterface.StringInput[2].StringValue = str_url.Replace("ws://", "");  //display pure URL

                                webSocketClient.DisconnectWebSocket();
                                CheckWebSocketConnection(true);

                                // The disconnect path resets every label and the page to their
                                // defaults, and it disables the command buttons.
                                initialization();  // init to default when disconnet from AI-Box

                            }
                            userInterface.BooleanInput[51].BoolValue = true;   // Enable connect /Disconnect button
                        }
                        else if (args.Sig.Number == 9)  // Enter button from TPs
                        {
                            ConnectAI();
                        }

                        else if (args.Sig.Number == 2)   // Clear button
                        {
                            ShowOnLabel("");
                        }
                        else if (args.Sig.Number == 3)   // Send button
                        {
                            UserCmd_SendAndReceive();
                        }
                        else if (args.Sig.Number == 4)   // Get current version
                        {
                            result = webSocketClient.SingleSendAndReceive(cmdlist.GetCurrentVersion, true);
                            ShowOnLabel(formatIndirectText("left", 20, result, "white"));
                        }
                        else if (args.Sig.Number == 5)   // Get video resolution
                        {
                            result = webSocketClient.SingleSendAndReceive(cmdlist.GetVideoResolution, true);
                            ShowOnLabel(formatIndirectText("left", 20, result, "white"));
                        }
                        else if (args.Sig.Number == 6)   // Keep alive
                        {
                            result = webSocketClient.SingleSendAndReceive(cmdlist.GetKeepAlive, true);
                            ShowOnLabel(formatIndirectText("left", 20, result, "white"));
                        }
                        else if (args.Sig.Number == 7)   // Set resolution 1080
                        {
                            result = webSocketClient.SingleSendAndReceive(cmdlist.SetVideoResolution1080P_NOreply, false);
                            ShowOnLabel(result);
                        }
                        else if (args.Sig.Number == 8)   // Set resolution 720
                        {
                            result = webSocketClient.SingleSendAndReceive(cmdlist.SetVideoResolution720P_NOreply, false);
                            ShowOnLabel(result);
                        }
                        else if ((args.Sig.Number >= 100) && (args.Sig.Number <= 120))   // page selection
                        {
                            showPage(args.Sig.Number);
                        }
                        
                        else if (args.Sig.Number == 10009)   // Start
                        {
                            cmd = cmdlist.SetStartVideoStreaming;

                            activeEnableButton = false;   // disable polling enable button
                            EnableDisableButtons(false);

                            SendAndReceiveCmd(cmd, false);

                            if (res == "Success to Sent out Cmd")
                                userInterface.StringInput[10000].StringValue = "Start";
                            else userInterface.StringInput[10000].StringValue = "";

                            // Same settling pause for the streaming start, with the buttons held
                            // disabled meanwhile.
                            CrestronEnvironment.Sleep(1000);
                            EnableDisableButtons(true);
                            activeEnableButton = true;   // enable polling enable button
                        }
                        else if (args.Sig.Number == 10010)   // Stop
                        {
                            cmd = cmdlist.SetStopVideoStreaming;

                            activeEnableButton = false;   // disable polling enable button
                            EnableDisableButtons(false);

                            res = SendAndReceiveCmd(cmd, false);

                            if (res == "Success to Sent out Cmd")
                                userInterface.StringInput[10000].StringValue = "Stop";
                            else userInterface.StringInput[10000].StringValue = "";
                            CrestronEnvironment.Sleep(1000);
                            EnableDisableButtons(true);

                            activeEnableButton = true;   // enable polling enable button
                        }

                        else if (args.Sig.Number == 10011)   // User event driven update feedback only for fast response
                        {
                            updateVideoOutUI("OutputFormat", "1");
                        }
                        else if (args.Sig.Number == 10012)   // User event driven update  feedback only  for fast response
                        {
                            updateVideoOutUI("OutputFormat", "0");
                        }
                        else if (args.Sig.Number == 10024)   // User event driven update  feedback only  for fast response
                        {
                            updateVideoOutUI("OutputFormat", "2");
                        }

                        else if (args.Sig.Number == 10013)  // User event driven update  feedback only  for fast response
                        {
                            updateVideoOutUI("OutputLayout", "1");
                        }
                        else if (args.Sig.Number == 10014)    // User event driven update  feedback only  for fast response
                        {
                            updateVideoOutUI("OutputLayout", "0");
                        }

                        else if (args.Sig.Number == 10015)    // User event driven update  feedback only  for fast response
                        {
                            updateVideoOutUI("SwitchingMode", "0");
                        }
                        else if (args.Sig.Number == 10016)   // User event driven update  feedback only  for fast response
                        {
                            updateVideoOutUI("SwitchingMode", "1");
                        }
                        else if (args.Sig.Number == 10017)
                        {
                            updateVideoOutUI("IsCrop", "true");    // User event driven update  feedback only  for fast response
                        }
                        else if (args.Sig.Number == 10018)
                        {
                            updateVideoOutUI("IsCrop", "false");    // User event driven update  feedback only  for fast response
                        }

                        else if (args.Sig.Number == 10021)
                        {
                            getVideoOutputSetting();   //full-polling but can decrease its frequency or can convert to event driven method
                        }
                        else if (args.Sig.Number == 10022)
                        {
                            getVideoOutputSetting();   //full-polling but can decrease its frequency or can convert to event driven method
                        }

                        else if (args.Sig.Number == 10023)
                        {
                            // Builds the set command from the current label texts. WW is crop
                            // true/false, XX is format (HDMI=1, UVC=0, anything else=2), YY is
                            // layout (PBP=1, otherwise 0) and ZZ is switching mode ("OFF"=1,
                            // otherwise 0). Labels must hold exactly these texts for the mapping
                            // to hold.
                            cmd = cmdlist.SetVideoOutputSetting;

                            if (userInterface.StringInput[10004].StringValue == "ON")
                                cmd = cmd.Replace("WW", "true");
                            else cmd = cmd.Replace("WW", "false");

                            if (userInterface.StringInput[10001].StringValue == "HDMI")
                                cmd = cmd.Replace("XX", "1");
                            else if (userInterface.StringInput[10001].StringValue == "UVC")
                                cmd = cmd.Replace("XX", "0");
                            else cmd = cmd.Replace("XX", "2");   // This is for "UVC + HDMI"

                            if (userInterface.StringInput[10002].StringValue == "PBP")
                                cmd = cmd.Replace("YY", "1");
                            else cmd = cmd.Replace("YY", "0");

                            if (userInterface.StringInput[10003].StringValue == "OFF")
                                cmd = cmd.Replace("ZZ", "1");
                            else cmd = cmd.Replace("ZZ", "0");

                            activeEnableButton = false;   // disable polling enable button
                            EnableDisableButtons(false);

                            SendAndReceiveCmd(cmd, false);

                            // empty value as general receive 
                            if (res != "Success to Sent out Cmd")
                            {
                                userInterface.StringInput[10001].StringValue = "";
                                userInterface.StringInput[10002].StringValue = "";
                                userInterface.StringInput[10003].StringValue = "";
                                userInterface.StringInput[10004].StringValue = "";
                            }

                            // Fixed pause before re-enabling the buttons, which gives the box time
                            // to apply the settings before another command can be sent.
                            CrestronEnvironment.Sleep(1500);
                            EnableDisableButtons(true);
                            activeEnableButton = true;   // enable polling enable button
                        }

                        /********** system setting page ******/
                        else if (args.Sig.Number == 10109)  // Setting mode ON 
                        {
                            cmd = cmdlist.SetSettingMode_ON_NOreply;
                            res = SendAndReceiveCmd(cmd, false);
                            if (res == "Success to Sent out Cmd")
                                userInterface.StringInput[10100].StringValue = "ON";
                            else userInterface.StringInput[10100].StringValue = "";
                        }
                        else if (args.Sig.Number == 10110)   // Setting mode OFF
                        {
                            cmd = cmdlist.SetSettingMode_OFF_NOreply;
                            res = SendAndReceiveCmd(cmd, false);
                            if (res == "Success to Sent out Cmd")
                                userInterface.StringInput[10100].StringValue = "OFF";
                            else userInterface.StringInput[10100].StringValue = "";
                        }

                        else if (args.Sig.Number == 10113)  // Setting resolution 1080 
                        {
                            cmd = cmdlist.SetVideoResolution1080P_NOreply;
                            res = SendAndReceiveCmd(cmd, false);
                            if (res == "Success to Sent out Cmd")
                                userInterface.StringInput[10102].StringValue = "1920 * 1080";
                            else userInterface.StringInput[10102].StringValue = "";
                        }

                        else if (args.Sig.Number == 10114)   // Setting resolution 720 
                        {
                            cmd = cmdlist.SetVideoResolution720P_NOreply;
                            res = SendAndReceiveCmd(cmd, false);
                            if (res == "Success to Sent out Cmd")
                                userInterface.StringInput[10102].StringValue = "1280 * 720";
                            else userInterface.StringInput[10102].StringValue = "";
                        }


                        else if (args.Sig.Number == 10115)     // Setting Frame per second 60
                        {
                            cmd = cmdlist.SetVideoFps_60_NOreply;
                            res = SendAndReceiveCmd(cmd, false);
                            if (res == "Success to Sent out Cmd")
                                userInterface.StringInput[10103].StringValue = "60";
                            else userInterface.StringInput[10103].StringValue = "";
                        }
                        else if (args.Sig.Number == 10116)     // Setting Frame per second 50
                        {
                            cmd = cmdlist.SetVideoFps_50_NOreply;
                            res = SendAndReceiveCmd(cmd, false);
                            if (res == "Success to Sent out Cmd")
                                userInterface.StringInput[10103].StringValue = "50";
                            else userInterface.StringInput[10103].StringValue = "";
                        }
                        else if (args.Sig.Number == 10117)     // Setting Frame per second 30
                        {
                            cmd = cmdlist.SetVideoFps_30_NOreply;
                            res = SendAndReceiveCmd(cmd, false);
                            if (res == "Success to Sent out Cmd")
                                userInterface.StringInput[10103].StringValue = "30";
                            else userInterface.StringInput[10103].StringValue = "";
                        }
                        else if (args.Sig.Number == 10118)     // Setting Frame per second 25
                        {
                            cmd = cmdlist.SetVideoFps_25_NOreply;
                            res = SendAndReceiveCmd(cmd, false);
                            if (res == "Success to Sent out Cmd")
                                userInterface.StringInput[10103].StringValue = "25";
                            else userInterface.StringInput[10103].StringValue = "";
                        }
                        else if (args.Sig.Number == 10121)   // Refresh button to get  Setting Mode
                        {
                            userInterface.StringInput[10100].StringValue = "";  //empty string for updating
                            getSettingMode();
                        }
                        else if (args.Sig.Number == 10123)   // Refresh button to get Resolution 
                        {
                            userInterface.StringInput[10102].StringValue = "";  //empty string for updating
                            getVideoResolution();
                        }
                        else if (args.Sig.Number == 10124)    // Refresh button to get FPS
                        {
                            userInterface.StringInput[10103].StringValue = "";  //empty string for updating
                            getVideoFps();
                        }

                        /********** Sound setting page ******/
                        else if (args.Sig.Number == 10211)  // Setting sound Connect
                        {
                            // Connect is sent only while this program believes the microphone is
                            // disconnected. That belief comes from the last sound-setting read or
                            // from an action here.
                            if (!microphoneConStatus)  // send Connect cmd only when  microphone is not connected
                            {
                                cmd = cmdlist.SetSoundConnect;
                                cmd = cmd.Replace("XX", microphoneSelection.ToString());

                                // Buttons stay disabled across the whole polling loop. They are
                                // only re-enabled after it, and only when the connect command was
                                // sent successfully.
                                activeEnableButton = false;   // disable polling enable button
                                EnableDisableButtons(false);                                    

                                //****** Send & Rec 
                                res = SendAndReceiveCmd(cmd, false);        // send no reply, then poll the sound setting to check connection
                                key = "ConnectActionStatus";

                                if (res == "Success to Sent out Cmd")   //   
                                {

                                    // Polls the sound setting every 2 s, up to 10 times, so the
                                    // handler can block for about 20 s. It stops at the first
                                    // reply that contains "connected" (not as part of
                                    // "disconnected") or "failed". If neither ever
                                    // appears, the label and microphoneConStatus are left
                                    // unchanged.
                                    for (int i = 0; i < 10; i++)    // 20 sec delayer to wait Aibox's Connecting Action done
                                    {
                                        Crestron.SimplSharp.CrestronEnvironment.Sleep(2000);   // delay 2 sec
                                        debugPrint("======= Get Reply polling N = " + i.ToString() + "======== ");
                                        
                                        cmd = cmdlist.GetSoundSetting;
                                        cmd = cmd.Replace("XX", microphoneSelection.ToString());
                                        res = SendAndReceiveCmd(cmd, true);
                                        debugPrint("=== Get Reply " + i.ToString() + " ===>" + res);
                                        if (res != "AI-Box is Disconnected")
                                        {
                                            res = res.ToLower();
                                            bool rep_connect = res.Replace("Disconnected".ToLower(), "").Contains("Connected".ToLower());  // lower case for safety
                                            bool rep_fail = res.Contains("Failed".ToLower());   // lower case for safety

                                            if (rep_connect || rep_fail)  // finish wait when a result is reported
                                            {
                                                if(rep_connect)
                                                {
                                                    userInterface.StringInput[10201].StringValue = "Connected";                                                    
                                                    microphoneConStatus = true;
                                                }
                                                else if(rep_fail)
                                                {
                                                    userInterface.StringInput[10201].StringValue = formatIndirectText("center", 20, "Microphone cannot be found", "red");
                                                    microphoneConStatus = false;
                                                }
                                                break;
                                            }
                                        }
                                    }

                                    EnableDisableButtons(true);
                                    activeEnableButton = true;  // enable polling enable button
                                }
                                else userInterface.StringInput[10201].StringValue = "";  // faile Send cmd
                            }

                        }
                        else if (args.Sig.Number == 10212)    // Setting sound Disconnect
                        {
                            if (microphoneConStatus) // send Disconnect cmd only when microphone is connected
                            {
                                cmd = cmdlist.SetSoundDisConnect_NOreply;
                                cmd = cmd.Replace("XX", microphoneSelection.ToString());
                                res = SendAndReceiveCmd(cmd, false);
                                if (res == "Success to Sent out Cmd")
                                {
                                    userInterface.StringInput[10201].StringValue = "Disconnected";
                                    microphoneConStatus = false;
                                }
                                else userInterface.StringInput[10201].StringValue = "";
                            }

                        }
                        else if ((args.Sig.Number >= 10222) && (args.Sig.Number <= 10237))
                        {
                            showMicSelection(args.Sig.Number);

                            userInterface.StringInput[10201].StringValue = "";   // default label
                            userInterface.StringInput[10202].StringValue = "";   // default ip
                            userInterface.StringInput[10203].StringValue = "";   // default port


                            GetSoundSettingInfo();

                        }

                        /********** Reboot or Power setting page ******/
                        else if (args.Sig.Number == 10415)   // reboot button 
                        {
                            // Reboot, reset and power off reset the panel to its startup state
                            // regardless of whether the send succeeded, because the box is
                            // expected to drop the link.
                            cmd = cmdlist.SetReboot_NOreply;
                            res = SendAndReceiveCmd(cmd, false);
                            initialization();  // init to default 
                        }

                        else if (args.Sig.Number == 10416)  // reset button 
                        {
                            cmd = cmdlist.SetSystemReset_NOreply;
                            res = SendAndReceiveCmd(cmd, false);
                            initialization();  // init to default
                        }

                        else if (args.Sig.Number == 10417)   // power off button
                        {
                            cmd = cmdlist.SetPowerOff_NOreply;
                            res = SendAndReceiveCmd(cmd, false);
                            initialization();  // init to default 
                        }

                        else if (args.Sig.Number == 10418)  // Standby button
                        {
                            cmd = cmdlist.SetStandBy_NOreply;
                            res = SendAndReceiveCmd(cmd, false);

                            //disable all after Standby button is pressed
                            EnableDisableButtons(false);

                            // status led green is hold when Aibox is in StandBy mode
                            userInterface.BooleanInput[10455].BoolValue = true;

                            // disable this connect button
                            userInterface.BooleanInput[51].BoolValue = false;
                        }

                        else if (args.Sig.Number == 10419)  // wake up button when Aibox is in StandBy mode
                        {
                            cmd = cmdlist.SetWakeUp_NOreply;
                            res = SendAndReceiveCmd(cmd, false);
                            

                            initialization();   // init to default
                        }

                        else if (args.Sig.Number == 10432)   // check btn to confirm connection
                        {
                            userInterface.StringInput[10].StringValue = "";  //destroy the previous string wehen checking to get new connection status
                            CheckWebSocketConnection(true);

                        }
                        else if (args.Sig.Number == 10433)   // Get current AI-Box control firmware version
                        {
                            getCurrentVersion();
                        }


                    }

                    else
                    {
                        // if we get button up, we do nothing
                    }


                    break;
                case eSigType.UShort:
                    // Numeric events
                    break;
                case eSigType.String:
                    // Serial events
                    break;
            }
        }


        /// <summary>
        /// InitializeSystem - this method gets called after the constructor 
        /// has finished. 
        /// 
        /// Use InitializeSystem to:
        /// * Start threads
        /// * Configure ports, such as port speed and protocol
        /// * Start and initialize socket connections
        /// Send initial device configurations
        /// 
        /// Please be aware that InitializeSystem needs to exit quickly also; 
        /// if it doesn't exit in time, the SIMPL#Pro program might exit.
        /// </summary>
        public override void InitializeSystem()
        {
            try
            {
            }
            catch (Exception e)
            {
                ErrorLog.Error("Error in InitializeSystem: {0}", e.Message);
            }
        }
    }
}
