/*
 * Tests the signed-in tab home page. It covers the default first tab and the plugin list paged
 * twenty at a time, and adding, renaming and deleting tabs along with their clips. It also covers
 * screenshot tabs, the ten-tab limit, and PcutUpdate acting on a tab's clips, including a move and
 * refusals for other users.
 */
using System.Text.RegularExpressions;

[Collection("site")]
public class HomeTests(Site site)
{
    const string Home = "/User/UserZone/Cut/Home.aspx";

    /// <summary>
    /// Returns tab titles in page order from the Home.aspx?menuid links.
    /// </summary>
    static string[] Tabs(string page) => Regex.Matches(page, "<li><a href=\"Home.aspx\\?menuid=(\\d+)\">([^<]*)</a>").Select(m => m.Groups[2].Value).ToArray();


    [Fact]
    public void HomeMakesTheFirstTabAndPagesThePluginsTwentyAPage()
    {
        // A visitor who is not signed in is redirected to Default.aspx.
        Assert.EndsWith("/User/UserZone/Cut/Default.aspx", site.Visitor().Response(Home).Headers.Location.ToString());
        // Inserts 44 listed plugins (Status 99) with rising times, plus one newer plugin with
        // Status 0 that must not appear.
        for (int i = 0; i < 44; i++) site.Sql($"insert into ZL_Plugins (Title, Url, Status, UpdateTime) values ('plugin{i}', 'http://p.example/{i}', 99, '2026-01-01 00:00:{i:00}')");
        site.Sql("insert into ZL_Plugins (Title, Url, Status, UpdateTime) values ('offline', 'http://p.example/off', 0, '2026-02-01 00:00:00')");
        string[] Plugins(string page) => Regex.Matches(page, ">(plugin\\d+)</a>").Select(m => m.Groups[1].Value).ToArray();

        var user = site.NewUser();
        string page = user.Get(Home);
        Assert.Equal(new[] { "个人主页" }, Tabs(page));
        // The list is newest first, twenty a page: page one runs from plugin43 down to plugin24,
        // and 44 rows make 3 pages.
        Assert.Equal(Enumerable.Range(24, 20).Reverse().Select(i => "plugin" + i), Plugins(page));
        Assert.DoesNotContain("offline", page);
        Assert.Contains("<span id=\"lblCount\">当前第1页共3页</span>", page);

        string second = user.PostBack(Home, page, ("__EVENTTARGET", "lbDown"));
        Assert.Equal(Enumerable.Range(4, 20).Reverse().Select(i => "plugin" + i), Plugins(second));
        Assert.Contains("当前第2页共3页", second);
        string last = user.PostBack(Home, second, ("__EVENTTARGET", "lbDown"));
        Assert.Equal(new[] { "plugin3", "plugin2", "plugin1", "plugin0" }, Plugins(last));
        Assert.Contains("当前第3页共3页", last);
        string back = user.PostBack(Home, last, ("__EVENTTARGET", "lbUp"));
        Assert.Equal(Plugins(second), Plugins(back));
        Assert.Contains("当前第2页共3页", back);
        // On the middle page the next link is active.
        Assert.Contains("<a id=\"lbDown\" href=\"javascript:__doPostBack", back);
        Assert.Equal(Plugins(last), Plugins(user.PostBack(Home, back, ("__EVENTTARGET", "lbDown"))));
        // From the middle page, next and previous reach the last and first pages again.
        Assert.Equal(Plugins(page), Plugins(user.PostBack(Home, back, ("__EVENTTARGET", "lbUp"))));
        // Visiting Home again still shows one tab, so the first tab is made only once.
        Assert.Equal(new[] { "个人主页" }, Tabs(user.Get(Home)));
    }

    [Fact]
    public void TabsAreAddedRenamedAndDeletedWithTheirClips()
    {
        var user = site.NewUser();
        user.FirstTab();
        string added = user.Get(Home + "?act=addmenu&title=news");
        Assert.Equal(new[] { "个人主页", "news" }, Tabs(added));
        string id = Regex.Match(added, "Home.aspx\\?menuid=(\\d+)\">news").Groups[1].Value;
        Assert.Equal(new[] { "个人主页", "sport" }, Tabs(user.Get(Home + $"?act=updatemenu&id={id}&title=sport")));

        user.Get(ClipTests.Clip("inTab", "http://tab.example/", 0, 0, 10, 10, id));
        var other = site.NewUser();
        // Another user's rename and delete of this tab id change nothing, and the clip stays
        // listed.
        other.Get(Home + $"?act=updatemenu&id={id}&title=taken");
        other.Get(Home + $"?act=delemenu&id={id}");
        Assert.Equal(new[] { "个人主页", "sport" }, Tabs(user.Get(Home)));
        Assert.Contains("http://tab.example/", user.Get("/User/UserZone/Pcutlist.aspx"));
        // Deleting the tab also drops its clips from the clip list.
        Assert.Equal(new[] { "个人主页" }, Tabs(user.Get(Home + $"?act=delemenu&id={id}")));
        Assert.DoesNotContain("http://tab.example/", user.Get("/User/UserZone/Pcutlist.aspx"));

        // HomeManage answers with the bare id of the new tab, and Home without menuid then
        // redirects to that tab.
        string made = user.Get("/User/UserZone/Cut/HomeManage.aspx?act=add&title=work");
        Assert.Matches("^\\d+$", made);
        Assert.EndsWith("Home.aspx?menuid=" + made, user.Response(Home).Headers.Location.ToString());
        Assert.Equal(new[] { "个人主页", "work" }, Tabs(user.Get(Home + "?menuid=" + made)));
    }

    [Fact]
    public void ScreenshotTabHoldsItsPageWholeAndAnEleventhTabIsRefused()
    {
        var user = site.NewUser();
        string page = user.Get(Home);
        // A screenshot tab is posted as url (ass), title (assTitle) and the addbt button; the
        // answer is a script that redirects to the new tab's menuid.
        string answer = user.PostBack(Home, page, ("ass", "http://shot.example/"), ("assTitle", "shot"), ("addbt", "添加截屏页签"));
        string id = Regex.Match(answer, "\\?menuid=(\\d+)';</script>").Groups[1].Value;
        string tab = user.Get(Home + "?menuid=" + id);
        Assert.Equal(new[] { "个人主页", "shot" }, Tabs(tab));
        Assert.Contains("<iframe src=\"http://shot.example/\" frameborder=\"0\" style=\"width:100%;height:1500px;\"></iframe>", tab);

        // An empty title only reloads the page and stores nothing.
        Assert.Contains("window.location.href=window.location.href;", user.PostBack(Home, page, ("ass", "http://empty.example/"), ("assTitle", ""), ("addbt", "添加截屏页签")));
        // Tabs t3 to t10 bring the count to 10, so the next screenshot tab is refused.
        for (int i = 3; i <= 10; i++) user.Get(Home + "?act=addmenu&title=t" + i);
        Assert.Contains("alert('您最多只能添加10个页签!')", user.PostBack(Home, page, ("ass", "http://more.example/"), ("assTitle", "more"), ("addbt", "添加截屏页签")));
        string[] tabs = Tabs(user.Get(Home));
        Assert.Equal(10, tabs.Length);
        Assert.DoesNotContain("more", tabs);
        Assert.DoesNotContain("http://empty.example/", user.Get("/User/UserZone/Pcutlist.aspx"));
    }

    [Fact]
    public void PcutUpdateChangesTheUsersClipsAndAMoveReorders()
    {
        var user = site.NewUser();
        string menuid = user.FirstTab();
        foreach (string name in new[] { "a", "b", "c" }) user.Get(ClipTests.Clip(name, $"http://{name}.example/", 0, 0, 10, 10, menuid));
        string tab = Home + "?menuid=" + menuid;
        string[] Order() => Regex.Matches(user.Get(tab), "<span>(\\w+)</span>").Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal(new[] { "a", "b", "c" }, Order());

        // Takes the query of the move-up link that stands just before the third clip's body
        // (divUrl2), so c moves above b.
        string move = Regex.Match(user.Get(tab), "upd\\('(type=5[^']*)'\\)\">上移</a>[^<]*<div id='divUrl2'").Groups[1].Value;
        user.Get("/User/UserZone/Cut/PcutUpdate.aspx?" + move);
        Assert.Equal(new[] { "a", "c", "b" }, Order());

        string page = user.Get(tab);
        string b = Regex.Match(page, "<span>b</span>\\s*<a class=\"aPic bgImg4\" href=\"javascript:upd\\('type=1&Id=(\\d+)").Groups[1].Value;
        var other = site.NewUser();
        other.Get(ClipTests.Clip("o", "http://o.example/", 0, 0, 10, 10, other.FirstTab()));
        string a = site.Sql($"select Id from ZL_Cut where Uid={user.Uid} and Title='a'"), o = site.Sql($"select Id from ZL_Cut where Uid={other.Uid}");
        // The other user's move names a's id in lLastIDs; a's VerticalCut staying 0 shows the
        // shift is limited to the mover's own clips.
        other.Get($"/User/UserZone/Cut/PcutUpdate.aspx?type=5&Id={o}&lx=0&ly=0&bLastIDs=&lLastIDs={a}");
        other.Get($"/User/UserZone/Cut/PcutUpdate.aspx?type=2&Id={b}&title=taken");
        // A wrong password gets no delete through either.
        new Browser(site.BaseUrl, user.Name, "wrong").Get($"/User/UserZone/Cut/PcutUpdate.aspx?type=3&Id={b}");
        Assert.Equal("0", site.Sql($"select VerticalCut from ZL_Cut where Id={a}"));
        Assert.Equal(new[] { "a", "c", "b" }, Order());
        user.Get($"/User/UserZone/Cut/PcutUpdate.aspx?type=1&Id={b}&isVisble=0");
        // Hiding flips the link to isVisble=1 and changes its icon class.
        Assert.Contains($"<span>b</span>\n  <a class=\"aPic bgImg5\" href=\"javascript:upd('type=1&Id={b}&isVisble=1')\">展开内容</a>", user.Get(tab));
        user.Get($"/User/UserZone/Cut/PcutUpdate.aspx?type=2&Id={b}&title=bee");
        Assert.Equal(new[] { "a", "c", "bee" }, Order());
        user.Get($"/User/UserZone/Cut/PcutUpdate.aspx?type=3&Id={b}");
        Assert.Equal(new[] { "a", "c" }, Order());
    }
}
