/*
 * Tests the public portal. It covers the list of users who have tabs, with the time of each one's
 * newest clip, and the paging of that list. It also covers viewing another user's tabs and clips
 * read-only, and the error pages for an unknown user or a user without tabs.
 */
using System.Text.RegularExpressions;

[Collection("site")]
public class PortalTests(Site site)
{
    const string List = "/User/UserZone/Cut/PortalList.aspx";
    const string Portal = "/User/UserZone/Cut/Cut_Portal.aspx";

    /// <summary>
    /// Returns user names from the portal links in page order.
    /// </summary>
    static string[] Names(string page) => Regex.Matches(page, "<a href=\"Cut_Portal.aspx\\?Uid=\\d+\">(\\w+)</a>").Select(m => m.Groups[1].Value).ToArray();


    [Fact]
    public void PortalListShowsTheUsersWithTabsAndTheTimeOfTheirNewestClip()
    {
        var owner = site.NewUser();
        string menuid = owner.FirstTab();
        owner.Get(ClipTests.Clip("old", "http://old.example/", 0, 0, 10, 10, menuid));
        owner.Get(ClipTests.Clip("new", "http://new.example/", 0, 0, 10, 10, menuid));
        owner.Get(ClipTests.Clip("mid", "http://mid.example/", 0, 0, 10, 10, menuid));
        // Rewrites the three clips' times so that "new", saved second, carries the newest time;
        // the list must show that time rather than the last saved clip's.
        site.Sql("update ZL_Cut set UpdateTime = case Title when 'old' then '2025-01-01 00:00:00' when 'new' then '2026-03-04 05:06:07' else '2026-01-01 00:00:00' end where Title in ('old', 'new', 'mid')");
        var empty = site.NewUser();
        empty.FirstTab();
        var silent = site.NewUser();

        // txtPage=1000 sets a page size large enough to fit every user on one page.
        string page = site.Visitor().Get(List + "?txtPage=1000");
        Assert.Contains($"<a href=\"Cut_Portal.aspx?Uid={owner.Uid}\">{owner.Name}</a><span style='float:right;' title='最近更新' >2026-03-04 05:06:07</span>", page);
        // A user with a tab but no clips is listed with the no-record text; a user without tabs is
        // not listed.
        Assert.Contains($"<a href=\"Cut_Portal.aspx?Uid={empty.Uid}\">{empty.Name}</a><span style='float:right;' title='没有记录' >暂无记录</span>", page);
        Assert.DoesNotContain(silent.Name + "<", page);
    }

    [Fact]
    public void PortalListPagesMoveThroughTheUsers()
    {
        site.NewUser().FirstTab();
        site.NewUser().FirstTab();
        string[] all = Names(site.Visitor().Get(List + "?txtPage=1000"));
        // A page size one less than the user count leaves exactly the last user for page 2.
        int size = all.Length - 1;
        string first = site.Visitor().Get(List + "?txtPage=" + size);
        Assert.Equal(all.Take(size), Names(first));
        // The next-page link is read from the page and followed as a query string.
        string next = Regex.Match(first, "<a href=(\\?[^>]*)>下一页</a>").Groups[1].Value;
        Assert.Equal(all.Skip(size), Names(site.Visitor().Get(List + next)));
        Assert.Equal(all.Skip(size), Names(site.Visitor().PostBack(List + "?txtPage=" + size, first, ("DropDownList1", "2"), ("__EVENTTARGET", "DropDownList1"))));
    }

    [Fact]
    public void PortalShowsAnotherUsersTabsAndClips()
    {
        var owner = site.NewUser();
        string menuid = owner.FirstTab();
        owner.Get(ClipTests.Clip("seen", "http://seen.example/", 3, 4, 200, 100, menuid));
        // An apostrophe in a url, a javascript: clip and a javascript: screenshot tab check how
        // src values are written.
        owner.Get(ClipTests.Clip("quoted", "http://q.example/?q=it's", 0, 0, 10, 10, menuid));
        owner.Get(ClipTests.Clip("void", "javascript:void(0)", 0, 0, 10, 10, menuid));
        string answer = owner.PostBack("/User/UserZone/Cut/Home.aspx", owner.Get("/User/UserZone/Cut/Home.aspx"), ("ass", "http://whole.example/"), ("assTitle", "whole"), ("addbt", "添加截屏页签"));
        string shot = Regex.Match(answer, "\\?menuid=(\\d+)';</script>").Groups[1].Value;
        answer = owner.PostBack("/User/UserZone/Cut/Home.aspx", owner.Get("/User/UserZone/Cut/Home.aspx"), ("ass", "javascript:void(0)"), ("assTitle", "void"), ("addbt", "添加截屏页签"));
        string voidShot = Regex.Match(answer, "\\?menuid=(\\d+)';</script>").Groups[1].Value;

        var viewer = site.NewUser();
        string page = viewer.Get($"{Portal}?Uid={owner.Uid}&menuid={menuid}");
        Assert.Contains($"<h1>{owner.Name}</h1>", page);
        Assert.Contains($"<a href=\"Cut_Portal.aspx?Uid={owner.Uid}&menuid={menuid}\">个人主页</a>", page);
        Assert.Contains($"<a href=\"Cut_Portal.aspx?Uid={owner.Uid}&menuid={shot}\">whole</a>", page);
        Assert.Contains("<span>seen</span>", page);
        // The region rule matches the owner's page: a 200 by 100 box, with the frame pulled up 3
        // and left 4.
        Assert.Contains("width:200px;height:100px;overflow:hidden;margin: auto;'><iframe id='iframecut0' class='setiframe'  frameborder='0' scrolling='no' src='http://seen.example/'  style='width:1024px;height:1500px;margin-top:-3px;margin-left:-4px;'", page);
        Assert.Contains("<iframe src=\"http://whole.example/\" frameborder=\"0\" style=\"width:100%;height:1500px;\"></iframe>", viewer.Get($"{Portal}?Uid={owner.Uid}&menuid={shot}"));
        // Both the portal and the owner's own Home page write the apostrophe as &#39; and drop
        // javascript: sources.
        foreach (string seen in new[] { page, owner.Get("/User/UserZone/Cut/Home.aspx?menuid=" + menuid) })
        {
            Assert.Contains("src='http://q.example/?q=it&#39;s'", seen);
            Assert.DoesNotContain("src='javascript:", seen);
        }
        Assert.Contains("<iframe src=\"\" frameborder", viewer.Get($"{Portal}?Uid={owner.Uid}&menuid={voidShot}"));
        Assert.Contains("<iframe src=\"\" frameborder", owner.Get("/User/UserZone/Cut/Home.aspx?menuid=" + voidShot));
        // Owners who view their own portal are redirected to their Home page.
        Assert.EndsWith("/User/UserZone/Cut/Home.aspx", owner.Response($"{Portal}?Uid={owner.Uid}&menuid={menuid}").Headers.Location.ToString());
    }

    [Fact]
    public void PortalRefusesAnUnknownUserAndAUserWithoutTabs()
    {
        var viewer = site.NewUser();
        string menuid = viewer.FirstTab();
        // Each error page is the error list with a back link to Home and nothing else.
        Assert.Equal("<ul><li>抱歉！该用户不存在！</li></ul><a href='/User/UserZone/Cut/Home.aspx'>返回</a>", viewer.Get($"{Portal}?Uid=999999&menuid={menuid}"));
        Assert.Equal("<ul><li>抱歉！该用户未开通网页剪刀功能！</li></ul><a href='/User/UserZone/Cut/Home.aspx'>返回</a>", viewer.Get($"{Portal}?Uid={site.NewUser().Uid}&menuid={menuid}"));
    }
}
