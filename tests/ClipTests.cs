/*
 * Covers clipping a region of a page into a tab. It checks the clip page and its save form, and
 * visitor clips held in the session: newest first, at most 25, and hidden, renamed or deleted by
 * index. It also checks signed-in clips, which are stored under a tab id that must be given.
 */
using System.Text.RegularExpressions;

[Collection("site")]
public class ClipTests(Site site)
{
    const string Default = "/User/UserZone/Cut/Default.aspx";

    /// <summary>
    /// Builds the save request; title and url are escaped, the region goes as plain numbers, and
    /// menuid defaults to empty.
    /// </summary>
    public static string Clip(string title, string url, int top, int left, int width, int height, string menuid = "") =>
        $"/Plat/Webplat/Put_Pcutmanage.aspx?title={Uri.EscapeDataString(title)}&url={Uri.EscapeDataString(url)}&top={top}&left={left}&width={width}&height={height}&menuid={menuid}";

    [Fact]
    public void ClipPageShowsTheUrlWithAFormThatSavesIntoTheTab()
    {
        string page = site.Visitor().Get("/Index/Put_Pcuting.aspx?url=http%3A%2F%2Fnews.example%2F&pageId=1&menuid=7");
        Assert.Contains("<iframe src=\"http://news.example/\"", page);
        Assert.Contains("<form method=\"get\" action=\"/Plat/Webplat/Put_Pcutmanage.aspx\">", page);
        Assert.Contains("name=\"menuid\" value=\"7\"", page);
        foreach (string field in new[] { "url", "title", "top", "left", "width", "height" }) Assert.Contains($"name=\"{field}\"", page);
        // Without url the page falls back to a default address, and a javascript: url leaves the
        // frame empty.
        Assert.Contains("<iframe src=\"http://www.cms.example/\"", site.Visitor().Get("/Index/Put_Pcuting.aspx"));
        Assert.Contains("<iframe src=\"\"", site.Visitor().Get("/Index/Put_Pcuting.aspx?url=javascript%3Avoid(0)"));
    }

    [Fact]
    public void VisitorClipsAreKeptInTheSessionNewestFirstWithTheirOwnRegions()
    {
        var visitor = site.Visitor();
        // An empty title is shown as the placeholder prompt, and the redirect keeps the given
        // menuid.
        Assert.Contains("window.location.href='/User/UserZone/Cut/Default.aspx?menuid=3'", visitor.Get(Clip("", "http://a.example/", 10, 20, 300, 200, "3")));
        visitor.Get(Clip("wide", "http://b.example/", 5, 6, 700, 100));
        string page = visitor.Get(Default);
        Assert.Contains(">请输入标题</span>", page);
        // The box takes the clip's width and height, and the 1024 by 1500 frame inside is shifted
        // up and left by top and left: top 10 and left 20 give -10px and -20px. The older clip
        // carries index 1.
        Assert.Contains("style='width:300px;height:200px;overflow:hidden;margin: auto;'><iframe id='iframecut1'  frameborder='0' scrolling='no' src='http://a.example/'  style='width:1024px;height:1500px;margin-top: -10px;margin-left:-20px;'", page);
        Assert.Contains("style='width:700px;height:100px;overflow:hidden;margin: auto;'><iframe id='iframecut0'  frameborder='0' scrolling='no' src='http://b.example/'  style='width:1024px;height:1500px;margin-top: -5px;margin-left:-6px;'", page);
        // A new visitor has its own session and so no clips.
        Assert.Empty(Regex.Matches(site.Visitor().Get(Default), "<iframe"));
    }

    [Fact]
    public void AVisitorKeepsAtMost25Clips()
    {
        var visitor = site.Visitor();
        for (int i = 0; i < 25; i++) Assert.DoesNotContain("alert", visitor.Get(Clip("c" + i, "http://c.example/" + i, 0, 0, 10, 10)));
        // The 26th clip is refused with an alert and is not kept.
        Assert.Contains("alert('您最多可添加25个组件，想存储更多组件请先登录！')", visitor.Get(Clip("c25", "http://c.example/25", 0, 0, 10, 10)));
        string page = visitor.Get(Default);
        Assert.Equal(25, Regex.Matches(page, "<iframe").Count);
        Assert.DoesNotContain("http://c.example/25'", page);
    }

    [Fact]
    public void PcutUpdateHidesRenamesAndDeletesASessionClip()
    {
        var visitor = site.Visitor();
        visitor.Get(Clip("first", "http://a.example/", 0, 0, 10, 10));
        visitor.Get(Clip("second", "http://b.example/", 0, 0, 10, 10));
        Assert.Contains("href=\"javascript:upd('type=1&Id=0&isVisble=0')\">收起内容</a>", visitor.Get(Default));

        // Id is the position in the session's save order, so Id=0 is the oldest clip ("first"),
        // shown as divUrl1; type 1 sets visibility, 2 renames and 3 deletes.
        visitor.Get("/User/UserZone/Cut/PcutUpdate.aspx?type=1&Id=0&isVisble=0");
        string page = visitor.Get(Default);
        Assert.Contains("href=\"javascript:upd('type=1&Id=0&isVisble=1')\">展开内容</a>", page);
        Assert.Contains("<div id='divUrl1' class='divUrlno' style='display:none;", page);
        Assert.Contains("<div id='divUrl0' class='divUrlno' style='display:block;", page);

        visitor.Get("/User/UserZone/Cut/PcutUpdate.aspx?type=2&Id=0&title=" + Uri.EscapeDataString("新标题"));
        page = visitor.Get(Default);
        Assert.Contains(">新标题</span>", page);
        Assert.DoesNotContain(">first</span>", page);

        visitor.Get("/User/UserZone/Cut/PcutUpdate.aspx?type=3&Id=0");
        page = visitor.Get(Default);
        Assert.DoesNotContain("http://a.example/", page);
        Assert.Contains("src='http://b.example/'", page);
    }

    [Fact]
    public void SignedInClipIsStoredInTheTabAndAMissingMenuidIsRefused()
    {
        var user = site.NewUser();
        string menuid = user.FirstTab();
        Assert.Contains($"window.location.href='/User/UserZone/Cut/Home.aspx?menuid={menuid}'", user.Get(Clip("mine", "http://m.example/", 1, 2, 300, 40, menuid)));
        // Signed in without menuid, the save fails with status 500 and the tab id error message.
        var refused = user.Response(Clip("lost", "http://l.example/", 0, 0, 10, 10));
        Assert.Equal(500, (int)refused.StatusCode);
        Assert.Contains("分类ID参数错误！", refused.Content.ReadAsStringAsync().Result);

        string tab = user.Get("/User/UserZone/Cut/Home.aspx?menuid=" + menuid);
        Assert.Contains(">mine</span>", tab);
        Assert.Contains("src='http://m.example/'  style='width:1024px;height:1500px;margin-top:-1px;margin-left:-2px;'", tab);
        Assert.DoesNotContain("l.example", tab);
        // A signed-in user is sent from Default to Home.
        Assert.Contains("window.location.href='Home.aspx'", user.Get(Default));
    }
}
