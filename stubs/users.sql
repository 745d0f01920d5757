-- Stand-in for the CMS's user accounts: users loaded into ZL_User of a new database by start.sh.
insert into ZL_User (UserName, UserPwd) values ('admin', 'admin888'), ('alice', 'alice123'), ('bob', 'bob123'), ('carol', 'carol123');
