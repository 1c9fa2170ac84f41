/*
 * Keeps one process-wide settings object for controlling connected Android devices. Callers get it
 * through GetInstance, then assign appSettingDic; that setter copies the configuration entries
 * into typed properties. The remaining switches start at their defaults until code sets them.
 */
using System;
using System.Collections.Generic;

namespace ZALDAVAN.Config
{
    public class AppConfig
    {
        /// <summary>
        /// app.exe.config下<appSettings>标签下的键值对
        /// </summary>
        private Dictionary<string, string> _appSettingDic;

        public static int maxDeviceCount = 120;
        //是否拥有root权限
        public Boolean isSuper { get; set; }
        private static AppConfig instance;
        private Boolean _IsQQSendTimerStart;
        private string _WeiXinLocation;
        private string _XposedLocation;
        private string _XposedModuleLocation;
        private int _QQMsgSendInterval;
        private string _InputType;
        private bool _isDebug;
        /// <summary>
        /// The constructor is private, so GetInstance is the only way to create the object. isSuper
        /// starts true, so root is assumed until something sets it false.
        /// </summary>
        private AppConfig() {
            this.isSuper = true;
        }
        //判断是否开始QQ循环发送消息
        public Boolean IsQQSendTimerStart
        {
            get { return _IsQQSendTimerStart; }
            set { _IsQQSendTimerStart = value; }
        }
        //微信通讯录的搜索查找数据库的名称
        public string WeiXinLocation
        {
            get { return _WeiXinLocation; }
            set { _WeiXinLocation = value; }
        }
        //激活xp的控制文件的位置
        public string XposedLocation
        {
            get { return _XposedLocation; }
            set { _XposedLocation = value; }
        }
        //xp模块的安装包的位置
        public string XposedModuleLocation
        {
            get { return _XposedModuleLocation; }
            set { _XposedModuleLocation = value; }
        }
        //QQ发送消息的间隔
        public int QQMsgSendInterval
        {
            get { return _QQMsgSendInterval; }
            set { _QQMsgSendInterval = value; }
        }
        //输入类型, adb 或者 input 
        public string InputType
        {
            get { return _InputType; }
            set { _InputType = value; }
        }
        //debug状态
        public bool isDebug
        {
            get { return _isDebug; }
            set { _isDebug = value; }
        }
        //try root 
        public static string SU_PREFIX
        {
            get
            {
                // The trailing space lets a shell command be appended directly, so "su -c " + "ls"
                // gives "su -c ls".
                return "su -c ";
            }
        }
        public Dictionary<string, string> appSettingDic
        {
            get { return _appSettingDic; }
            // Assigning the dictionary runs setAppSetting straight away, so this assignment is
            // what fills the typed properties. The field is stored before parsing, so it keeps the
            // new dictionary even if parsing then throws.
            set {
                this._appSettingDic = value;
                setAppSetting();
            }
        }
        private bool _AutoSayHiToFriends;
        //开启自动微信打招呼
        public bool AutoSayHiToFriends
        {
            get { return _AutoSayHiToFriends; }
            set { _AutoSayHiToFriends = value; }
        }
        private bool _AutoShareToTimeLine;
        //开启自动微信转发朋友圈
        public bool AutoShareToTimeLine
        {
            get { return _AutoShareToTimeLine; }
            set { _AutoShareToTimeLine = value; }
        }
        //线程同步锁
        private static object _lock = new object();
        /// <summary>
        /// 单例模式
        /// </summary>
        /// <returns></returns>
        public static AppConfig GetInstance()
        {
            // The first check skips the lock once the instance exists. The second check, inside
            // the lock, stops two threads that both saw null from each creating an instance.
            if (instance == null) {
                lock (_lock)
                {
                    if (instance == null) instance = new AppConfig();
                }
            }
            return instance;
        }
        //从app.exe.config中读取配置
        private void setAppSetting()
        {
            // Every key must be present, or the indexer throws KeyNotFoundException. Properties
            // assigned before the failing key keep their new values.
            this.WeiXinLocation = appSettingDic["WxLocation"];
            this.XposedLocation = appSettingDic["XpLocation"];
            this.XposedModuleLocation = appSettingDic["XpModuleLocation"];
            this.InputType = appSettingDic["InputType"];
            // Boolean.Parse accepts "true" or "false" in any letter case and throws
            // FormatException for anything else. int.Parse also throws on text that is not an
            // integer.
            this.isDebug = Boolean.Parse(appSettingDic["isDebug"]);
            this.QQMsgSendInterval = int.Parse(appSettingDic["QQMsgSendInterval"]);
        }
    }
}
