-- Schema of the GCConfig database that the DAL classes read and write. Whoever opens the database
-- runs this file on SqLiteBaseRepository's connection first; running it again changes nothing.
CREATE TABLE IF NOT EXISTS AppSetting (Name TEXT PRIMARY KEY, Value TEXT);
CREATE TABLE IF NOT EXISTS CommonWord (ID INTEGER PRIMARY KEY, Category TEXT, Content TEXT);
CREATE TABLE IF NOT EXISTS CircleSourceGroup (ID INTEGER PRIMARY KEY, GroupName TEXT);
CREATE TABLE IF NOT EXISTS CircleSource (ID INTEGER PRIMARY KEY, Content TEXT, TYPE INTEGER, EditTime TEXT, PATH TEXT, GroupID INTEGER);
CREATE TABLE IF NOT EXISTS DeviceDetail (GroupID INTEGER, Serial TEXT);
CREATE TABLE IF NOT EXISTS DeviceGroup (ID INTEGER PRIMARY KEY, Name TEXT);
CREATE TABLE IF NOT EXISTS FriendCategory (ID INTEGER PRIMARY KEY, Serial TEXT, Name TEXT, Count INTEGER NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS Friends (FCID INTEGER, Serial TEXT, NickName TEXT);
CREATE TABLE IF NOT EXISTS QQMessage (ID INTEGER PRIMARY KEY, Serial TEXT, Message TEXT, UpdateTime TEXT DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')));
CREATE TABLE IF NOT EXISTS Server (ID INTEGER PRIMARY KEY, Name TEXT, Address TEXT, Token TEXT, Enabled TEXT);
-- One row for each key AppConfig reads; AppSettingDAL.Update only changes rows that are here.
INSERT OR IGNORE INTO AppSetting (Name, Value) VALUES
  ('WxLocation', '/data/data/com.tencent.mm/MicroMsg'),
  ('XpLocation', '/data/data/de.robv.android.xposed.installer/conf/modules.list'),
  ('XpModuleLocation', 'modules/xposed-module.apk'),
  ('InputType', 'adb'),
  ('isDebug', 'false'),
  ('QQMsgSendInterval', '5000');
