-- 网页剪刀的数据库
create table ZL_User (UserID integer primary key autoincrement, UserName text not null unique, UserPwd text not null);
create table ZL_PageSign (Id integer primary key autoincrement, Uid int not null, PageSign text, PageType int not null default 0);
create table ZL_Cut (Id integer primary key autoincrement, Uid int not null, Title text, Url text,
  PositionTop int, PositionLeft int, PositionWidth int, PositionHeight int, IsVisble int not null default 1,
  UpdateTime datetime, PageId int, MenuID int, LevelCut int not null default 0, VerticalCut int not null default 0);
create table ZL_CutModuleClass (ClassID integer primary key, ClassTitle text not null);
insert into ZL_CutModuleClass (ClassID, ClassTitle) values (1, '新闻资讯'), (2, '生活娱乐'), (3, '其他');
create table ZL_CutModule (Comid integer primary key autoincrement, ComUid int not null, Comtitle text, ComUrl text,
  ComImg text, Comclassid int, ComType text, ComDateTitle datetime,
  PositionTop int, PositionLeft int, PositionWidth int, PositionHeight int);
create table ZL_Plugins (PluginID integer primary key autoincrement, Title text, Url text, Status int, UpdateTime datetime);
