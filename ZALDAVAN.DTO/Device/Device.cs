/*
 * Bindable model of a remote device that streams the device's screen over a WebSocket. The
 * display, present and ready setters each call OpenDisplayWebSocket. That method opens the socket
 * only when the device is ready and present and the display has a URL; otherwise it sets a
 * disconnected status. Once the socket opens, the device sends a size command and then "on". Each
 * binary frame received is decoded into a frozen BitmapImage and assigned to ImageSource for
 * binding. Merge copies non-null fields from a DeviceData through these setters, so incoming
 * updates can start the connection.
 */
using System;
using System.Collections.Generic;
using DevExpress.Mvvm;
using WebSocket4Net;
using System.IO;
using System.Threading;
using System.Windows.Media.Imaging;
using SuperSocket.ClientEngine;
using ZALDAVAN.DTO.Message;

namespace ZALDAVAN.DTO.Device
{
    public class Device : BindableBase
    {
        static int maxConCount = 10;
        int conCount = 0;
        private Display _display;
        private bool? _present;
        private bool? _ready;
        private string _model;
        private string _name;
        private bool isConnecting;

        private Queue<byte[]> displayQueue = new Queue<byte[]>();


		public int ID { get; set; }
		public bool? airplaneMode { get; set; }
		public Battery battery { get; set; }
		public string createdAt { get; set; }

        /// <summary>
        /// These properties go through BindableBase's GetProperty/SetProperty and raise change
        /// notification, unlike the plain auto-properties around them.
        /// </summary>
        public bool isChecked { get => GetProperty(() => isChecked); set => SetProperty(() => isChecked, value); }
        public int GroupID { get => GetProperty(() => GroupID); set => SetProperty(() => GroupID, value); }
        public string GroupName { get => GetProperty(() => GroupName); set => SetProperty(() => GroupName, value); }

        /// <summary>
        /// Assigning display reruns the connection check, so the socket can open as soon as a
        /// display with a URL arrives, even when ready and present were set earlier.
        /// </summary>
        public Display display {
            get { return _display; }
            set
            {
                _display = value;
                OpenDisplayWebSocket();
            }
        }
        void OpenDisplayWebSocket()
        {
            // A null bool? counts as not met: with ready true and present null, the else branch
            // runs.
            if(ready.HasValue&&ready.Value&&present.HasValue&&present.Value && DisplayUrl!=null)
            {
                RunStatus = "已连接";
                // The socket is built once and reused by later calls. Handlers are attached before
                // Open so that Opened is not missed.
                if (DisplayWebSocket == null)
                {
                    DisplayWebSocket = new WebSocket(DisplayUrl, "", null, null, "", "", WebSocketVersion.None, null);
                    DisplayWebSocket.Opened += Websocket_Opened;
                    DisplayWebSocket.Error += Websocket_Error;
                    DisplayWebSocket.Closed += Websocket_Closed;
                    DisplayWebSocket.MessageReceived += Websocket_MessageReceived;
                    DisplayWebSocket.DataReceived += WebSocket_DataReceived;
                }
				// Open is called only from Closed or None, so repeated setter calls made while the
				// socket is connecting or open do not reopen it.
				if (DisplayWebSocket.State == WebSocketState.Closed||DisplayWebSocket.State==WebSocketState.None)
				{
					DisplayWebSocket.Open();
				}
            }
            else
            {
                RunStatus = "断开";
            }   
        }
		public Network network { get; set; }
		public object owner { get; set; }
		public string presenceChangedAt { get; set; }
		public bool? present {
            get { return _present; }
            set
            {
                _present = value;
                OpenDisplayWebSocket();
            }
        }
		public Provider provider { get; set; }
		public bool? ready {
            get { return _ready; }
            set
            {
                _ready = value;
                OpenDisplayWebSocket();
            }
        }
		public bool? remoteConnect { get; set; }
		public string remoteConnectUrl { get; set; }
		public List<object> reverseForwards { get; set; }
		public string serial { get; set; }
		public int? status { get; set; }
		public string statusChangedAt { get; set; }
		public bool? @using { get; set; }
		public string abi { get; set; }
		public Browser browser { get; set; }
		public string channel { get; set; }
		public string manufacturer { get; set; }
		/// <summary>
		/// Product is derived from model and name, so both setters raise its change notification.
		/// </summary>
		public string model {
            get { return _model; }
            set
            {
                _model = value;
                RaisePropertyChanged(() => Product);
            }
        }
		public object @operator { get; set; }
		public Phone phone { get; set; }
		public string platform { get; set; }
		public string product { get; set; }
		public string sdk { get; set; }
		public string version { get; set; }
		public string name {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged(() => Product);
            }
        }
		public string releasedAt { get; set; }
		public string image { get; set; }
		public Cpu cpu { get; set; }
		public Memory memory { get; set; }
		public string likelyLeaveReason { get; set; }
        public bool isSelected { get; set; }
        public BitmapImage ImageSource { get => GetProperty(() => ImageSource); set => SetProperty(() => ImageSource, value); }
        /// <summary>
        /// The width is cast to float before dividing, so 1080 by 1920 gives 0.5625 rather than
        /// integer 0. A null display yields 0.
        /// </summary>
        public float? RealRatio
        {
            get
            {
                return display == null ? 0 : (float)display.width / display.height;
            }
        }

        public WebSocket DisplayWebSocket { get; set; }
        /// <summary>
        /// An unselected device asks for a tenth-size preview, so 1080x1920 becomes "size 108x192".
        /// A selected one asks for the size divided by display.density. The "on" command is sent
        /// only after the size.
        /// </summary>
        private void Websocket_Opened(object sender, EventArgs e)
        {
            int previewWidth = display.width / 10;
            int previewHeight = display.height / 10;
            if (!isSelected)
            {
                DisplayWebSocket.Send("size " + previewWidth + "x" + previewHeight);
            }
            else
            {
                DisplayWebSocket.Send("size " + (display.width / display.density) + "x" + (display.height / display.density));
            }
            DisplayWebSocket.Send("on");
            isConnecting = false;
        }
        /// <summary>
        /// Tries to reopen the same socket and then blocks the event thread for a second. If Open
        /// throws, isConnecting is set and the message goes to the console.
        /// </summary>
        private void Websocket_Closed(object sender, EventArgs e)
        {
            try
            {
                DisplayWebSocket.Open();
                Thread.Sleep(1000);
            }
            catch (Exception ex)
            {
                isConnecting = true;
                Console.WriteLine(ex.Message);
            }
            Console.WriteLine("Websocket断开");
        }
        /// <summary>
        /// Recovers the same way as the Closed handler: it reopens, then waits a second, and on an
        /// exception sets isConnecting.
        /// </summary>
        private void Websocket_Error(object sender, EventArgs e)
        {
            try
            {
                DisplayWebSocket.Open();
                Thread.Sleep(1000);
            }
            catch (Exception ex)
            {
                isConnecting = true;
                Console.WriteLine(ex.Message);
            }
            Console.WriteLine("Websocket连接错误");
        }
        private void Websocket_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
        }
        /// <summary>
        /// Each binary frame is treated as one complete encoded image. OnLoad makes the decoder
        /// read the whole stream at EndInit, so the MemoryStream is not needed afterwards. Freeze
        /// lets the bitmap be used from a thread other than the one that received the frame.
        /// </summary>
        private void WebSocket_DataReceived(object sender, DataReceivedEventArgs e)
        {
            BitmapImage bit = new BitmapImage();
            bit.BeginInit();
            bit.StreamSource = new MemoryStream(e.Data);
            bit.CacheOption = BitmapCacheOption.OnLoad;
            bit.EndInit();
            bit.Freeze();
            ImageSource = bit;

        }
        void UpdateImage(byte[] data)
        {
            BitmapImage bit = new BitmapImage();
            bit.BeginInit();
            bit.StreamSource = new MemoryStream(data);
            bit.EndInit();
            bit.Freeze();
            ImageSource = bit;
        }
        /// <summary>
        /// This is null when there is no display, which keeps OpenDisplayWebSocket from connecting.
        /// </summary>
        public string DisplayUrl { get { return display == null ? null : display.url; } }
        public string RunStatus { get => GetProperty(() => RunStatus); set => SetProperty(() => RunStatus, value); }
        public string Serial { get { return serial; } }
        /// <summary>
        /// Prefers name and falls back to model only when name is null.
        /// </summary>
        public string Product { get { return name == null ? model : name; } }

        public Dictionary<String, WxMessage> wxMessageDic { get; set; }

        public string state { get; set; }
        //要应用程序指示来自服务器的合并数据
        //内容是正确的。因为正在更新时
        //数据由多个来源提供，总是
        //通过这种方法添加新属性以确保
        //正确性
        public Device Merge(DeviceData source)
        {
            // Only non-null source fields overwrite the current values, so a source with present
            // null leaves present unchanged. Because present, ready and display are assigned
            // through their setters, one merge can call OpenDisplayWebSocket up to three times.
            // Calls after the first successful Open skip it once the socket has left the Closed or
            // None state.
            if (source.serial != null)
            {
                this.serial = source.serial;
            }
            if (source.provider != null)
            {
                this.provider = source.provider;
            }
            if (source.present != null)
            {
                this.present = source.present;
            }
            if (source.ready != null)
            {
                this.ready = source.ready;
            }
            if (source.status != null)
            {
                this.status = source.status;
            }
            if (source.battery != null)
            {
                this.battery = source.battery;
            }
            if (source.channel != null)
            {
                this.channel = source.channel;
            }
            if (source.phone != null)
            {
                this.phone = source.phone;
            }
            // Display is merged after present and ready, so its setter checks the freshly merged
            // flags.
            if (source.display != null)
            {
                this.display = source.display;
            }
            if (source.model != null)
            {
                this.model = source.model;
            }
            if (source.name != null)
            {
                this.name = source.name;
            }
            // Returns the same instance, so the merge can be chained or assigned in one
            // expression.
            return this;
        }
    }
}
