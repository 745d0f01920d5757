/*
 * Drives Handle.aspx with handle=add, select, update and del on a visitor's session tabs. It
 * checks the XML that select returns: one PageSign per tab with ID, PageName and PageType, in the
 * order added.
 */
using System.Text.RegularExpressions;
using System.Xml.Linq;

[Collection("site")]
public class HandleTests(Site site)
{
    [Fact]
    public void TabsKeptInTheSessionAreListedAsXmlRenamedAndDeleted()
    {
        var browser = site.Visitor();
        browser.Get("/User/UserZone/Cut/Handle.aspx?handle=add&id=1&title=news&type=0");
        browser.Get("/User/UserZone/Cut/Handle.aspx?handle=add&id=2&title=shots&type=1");
        string both = browser.Get("/User/UserZone/Cut/Handle.aspx?handle=select");
        Assert.Equal(new[] { "<ID>1</ID><PageName>news</PageName><PageType>0</PageType>", "<ID>2</ID><PageName>shots</PageName><PageType>1</PageType>" },
            Regex.Matches(both, "<PageSign>(.*?)</PageSign>").Select(m => m.Groups[1].Value));

        // update finds the tab by id and replaces its title.
        browser.Get("/User/UserZone/Cut/Handle.aspx?handle=update&id=2&title=photos&type=1");
        Assert.Contains("<ID>2</ID><PageName>photos</PageName>", browser.Get("/User/UserZone/Cut/Handle.aspx?handle=select"));

        browser.Get("/User/UserZone/Cut/Handle.aspx?handle=del&id=1");
        string left = browser.Get("/User/UserZone/Cut/Handle.aspx?handle=select");
        Assert.Single(Regex.Matches(left, "<PageSign>"));
        Assert.Contains("<PageName>photos</PageName>", left);
        // A fresh visitor's session holds no tabs.
        Assert.Empty(Regex.Matches(site.Visitor().Get("/User/UserZone/Cut/Handle.aspx?handle=select"), "<PageSign>"));

        var parsed = site.Visitor();
        parsed.Get("/User/UserZone/Cut/Handle.aspx?handle=add&id=1&title=" + Uri.EscapeDataString("R&D 新闻") + "&type=0");
        parsed.Get("/User/UserZone/Cut/Handle.aspx?handle=add&id=2&title=shots&type=1");
        // Loading the answer with XDocument needs well-formed XML, so a title with & must come
        // back escaped and read out unchanged.
        var xml = XDocument.Load(parsed.Response("/User/UserZone/Cut/Handle.aspx?handle=select").Content.ReadAsStream());
        Assert.Equal(new[] { "R&D 新闻", "shots" }, xml.Root.Elements("PageSign").Select(e => e.Element("PageName").Value));
    }
}
