/*
 * Tests modules: regions clipped from a page into ZL_CutModule with a class, the owner's list and
 * the public show page. It also covers the refusal for visitors, the sixteen-item list, and the
 * popup flow in which ModulePgao hands the region back to the opener.
 */
using System.Text.RegularExpressions;

[Collection("site")]
public class ModuleTests(Site site)
{
    const string Cut = "/User/UserZone/Cut/";

    /// <summary>
    /// The region is fixed at top 7, left 8, 250 by 120; the title goes in as given, so callers
    /// escape it.
    /// </summary>
    static string Save(string title, string url, int classId) =>
        $"{Cut}ModulePcutmanage.aspx?title={title}&url={Uri.EscapeDataString(url)}&top=7&left=8&width=250&height=120&ClassID={classId}";

    [Fact]
    public void ModuleClippedFromAPageIsListedAndShownWithTheChosenClass()
    {
        var user = site.NewUser();
        string form = user.Get(Cut + "ModulePcuting.aspx?url=http%3A%2F%2Fmod.example%2F");
        Assert.Contains("<form method=\"get\" action=\"ModulePcutmanage.aspx\">", form);
        Assert.Contains("<input type=\"hidden\" name=\"url\" value=\"http://mod.example/\" />", form);
        // The class choice has three values, 0 to 2, and class 1 is shown by its name on the show
        // page.
        Assert.Contains("<select name=\"ClassID\"><option value=\"0\">新闻资讯</option><option value=\"1\">生活娱乐</option><option value=\"2\">其他</option></select>", form);
        Assert.Contains("<iframe src=\"\"", user.Get(Cut + "ModulePcuting.aspx?url=javascript%3Avoid(0)"));
        Assert.Contains("window.location.href='ModulePut.aspx'", user.Get(Save("weather", "http://mod.example/", 1)));
        // The quote and < in title and url check the HTML encoding on the list and show pages.
        user.Get(Save(Uri.EscapeDataString("Tom's a < b"), "http://mod.example/?q=it's", 0));

        string list = user.Get(Cut + "ModulePut.aspx");
        string comid = Regex.Match(list, "<a href='ModuleShow.aspx\\?ComID=(\\d+)' target=_blank>weather</a>").Groups[1].Value;
        Assert.Contains("src='style/images/widget.gif'", list);
        Assert.Contains("<img alt='Tom&#39;s a &lt; b'", list);
        string quoted = Regex.Match(list, "<a href='ModuleShow.aspx\\?ComID=(\\d+)' target=_blank>Tom&#39;s a &lt; b</a>").Groups[1].Value;
        string shown = site.Visitor().Get(Cut + "ModuleShow.aspx?ComID=" + quoted);
        Assert.Contains("<span id=\"comtitle\">Tom&#39;s a &lt; b</span>", shown);
        // The apostrophe in the url is written as &#39; inside the single-quoted src.
        Assert.Contains("src='http://mod.example/?q=it&#39;s'", shown);
        Assert.Equal("image/gif", user.Response(Cut + "style/images/widget.gif").Content.Headers.ContentType.MediaType);

        string show = site.Visitor().Get(Cut + "ModuleShow.aspx?ComID=" + comid);
        Assert.Contains("<span id=\"comusertop\">weather</span>", show);
        Assert.Contains($"作者：<span id=\"comuser\">{user.Name}</span> 分类：生活娱乐", show);
        // The region rule is the same as for clips: the frame is pulled up by top 7 and left by
        // left 8.
        Assert.Contains("width:250px;height:120px;overflow:hidden;margin: auto;'><iframe id='iframecut' class='setiframe'  frameborder='0' scrolling='no' src='http://mod.example/'  style='width:1024px;height:1500px;margin-top:-7px;margin-left:-8px;'", show);
        // An unknown ComID gives an empty title and no frame.
        string unknown = site.Visitor().Get(Cut + "ModuleShow.aspx?ComID=999999");
        Assert.Contains("<span id=\"comtitle\"></span>", unknown);
        Assert.DoesNotContain("<iframe", unknown);
    }

    [Fact]
    public void AVisitorStoresNoModuleAndMyListHoldsOnlyMineUpToSixteen()
    {
        site.NewUser().Get(Save("theirs", "http://theirs.example/", 0));
        var visitor = site.Visitor();
        // A visitor's save is refused with a sign-in alert and no row is written.
        Assert.Contains("alert('请先登入！')", visitor.Get(Save("ghost", "http://ghost.example/", 0)));
        Assert.Equal("0", site.Sql("select count(*) from ZL_CutModule where Comtitle='ghost'"));
        // A visitor is sent to the login page instead of the list.
        Assert.EndsWith("/stubs/login.html", visitor.Response(Cut + "ModulePut.aspx").Headers.Location.ToString());

        var me = site.NewUser();
        for (int i = 0; i < 17; i++) me.Get(Save("mine" + i, "http://mine.example/", 2));
        string list = me.Get(Cut + "ModulePut.aspx");
        // Of 17 saved, only the first 16 are listed, oldest first, and the other user's module is
        // absent.
        Assert.Equal(Enumerable.Range(0, 16).Select(i => "mine" + i), Regex.Matches(list, "target=_blank>(\\w+)</a>").Select(m => m.Groups[1].Value));
    }

    [Fact]
    public void RegionIsHandedBackInOrderToThePlatformPageThatSavesIt()
    {
        var user = site.NewUser();
        string terrace = user.Get(Cut + "ModuleTerrace.aspx");
        Assert.Contains("window.open('Put_Pcuting.aspx?url=' + encodeURIComponent(this.u.value), 'cut')", terrace);
        Assert.Contains("function gethtml(region)", terrace);
        Assert.Contains("<form name=\"save\" method=\"get\" action=\"ModulePcutmanage.aspx\">", terrace);
        Assert.Contains("<option value=\"0\">新闻资讯</option>", terrace);

        string popup = user.Get(Cut + "Put_Pcuting.aspx?url=http%3A%2F%2Fregion.example%2F");
        Assert.Contains("<form method=\"get\" action=\"ModulePgao.aspx\">", popup);
        Assert.Contains("<iframe src=\"http://region.example/\"", popup);
        // The reply calls gethtml with height, width, url, top and left in that order: top 10,
        // left 20, width 30 and height 40 give '40,30,...,10,20'.
        Assert.Equal("<script>window.opener.gethtml('40,30,http://region.example/,10,20');</script>",
            user.Get(Cut + "ModulePgao.aspx?url=http%3A%2F%2Fregion.example%2F&pageId=1&top=10&left=20&width=30&height=40"));
        Assert.Equal("<script>window.opener.gethtml('40,30,http://region.example/?q=it\\u0027s,10,20');</script>",
            user.Get(Cut + "ModulePgao.aspx?url=http%3A%2F%2Fregion.example%2F%3Fq%3Dit's&pageId=1&top=10&left=20&width=30&height=40"));
        Assert.Contains("<iframe src=\"\"", user.Get(Cut + "Put_Pcuting.aspx?url=javascript%3Avoid(0)"));
    }
}
