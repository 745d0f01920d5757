/*
 * Checks a signed-in user's clip list page: paging by txtPage, Currentpage and the page drop-down,
 * per-row show, hide and delete commands, batch buttons that act only on ticked rows, and the
 * select-all box.
 */
using System.Text.RegularExpressions;

[Collection("site")]
public class ClipListTests(Site site)
{
    const string List = "/User/UserZone/Pcutlist.aspx";

    /// <summary>
    /// Takes each row's title, which is the word cell directly before a cell that starts with a
    /// URL.
    /// </summary>
    static string[] Rows(string page) => Regex.Matches(page, "<td>(\\w+)</td>\\s*<td>http").Select(m => m.Groups[1].Value).ToArray();

    static string[] States(string page) => Regex.Matches(page, "<td>(显示|隐藏)</td>").Select(m => m.Groups[1].Value).ToArray();

    Browser UserWithClips(params string[] titles)
    {
        var user = site.NewUser();
        string menuid = user.FirstTab();
        foreach (string title in titles) user.Get(ClipTests.Clip(title, $"http://{title}.example/", 0, 0, 10, 10, menuid));
        return user;
    }

    [Fact]
    public void ClipListShowsTheUsersClipsInPages()
    {
        var user = UserWithClips("a", "b", "c");
        string first = user.Get(List + "?txtPage=2");
        Assert.Equal(new[] { "a", "b" }, Rows(first));
        Assert.Contains("共<span id=\"Allnum\">3</span>条", first);
        Assert.Equal(new[] { "c" }, Rows(user.Get(List + "?txtPage=2&Currentpage=2")));
        // Choosing page 2 in DropDownList1 posts back the first page's form and must land on the
        // same rows as Currentpage=2.
        Assert.Equal(new[] { "c" }, Rows(user.PostBack(List + "?txtPage=2", first, ("DropDownList1", "2"), ("__EVENTTARGET", "DropDownList1"))));
        Assert.Equal(new[] { "a", "b", "c" }, Rows(user.Get(List)));
        Assert.Empty(Rows(UserWithClips().Get(List)));
    }

    [Fact]
    public void RowCommandsActOnTheirRowAndBatchButtonsOnTickedRowsOnly()
    {
        var user = UserWithClips("a", "b", "c", "d");
        // In Repeater1$ctlNN$ctlMM, NN is the row and MM the command: 00 shows, 01 hides and 02
        // deletes, as the state checks after each postback show.
        string page = user.PostBack(List, user.Get(List), ("__EVENTTARGET", "Repeater1$ctl01$ctl01"));
        Assert.Equal(new[] { "显示", "隐藏", "显示", "显示" }, States(page));
        page = user.PostBack(List, page, ("__EVENTTARGET", "Repeater1$ctl01$ctl00"));
        Assert.Equal(new[] { "显示", "显示", "显示", "显示" }, States(page));
        page = user.PostBack(List, page, ("__EVENTTARGET", "Repeater1$ctl00$ctl02"));
        Assert.Equal(new[] { "b", "c", "d" }, Rows(page));

        page = user.PostBack(List, page, ("Repeater1$ctl00$chkSel", "on"), ("Repeater1$ctl02$chkSel", "on"), ("btnHanddle", "隐藏"));
        Assert.Equal(new[] { "隐藏", "显示", "隐藏" }, States(page));
        page = user.PostBack(List, page, ("Repeater1$ctl02$chkSel", "on"), ("btnShow", "显示"));
        Assert.Equal(new[] { "隐藏", "显示", "显示" }, States(page));
        page = user.PostBack(List, page, ("Repeater1$ctl01$chkSel", "on"), ("btnDal", "删除"));
        Assert.Equal(new[] { "b", "d" }, Rows(page));
        // Pressing delete with no box ticked removes nothing.
        page = user.PostBack(List, page, ("btnDal", "删除"));
        Assert.Equal(new[] { "b", "d" }, Rows(page));

        // Ticking CheckBox2 ticks every remaining row, here 2.
        page = user.PostBack(List, page, ("CheckBox2", "on"), ("__EVENTTARGET", "CheckBox2"));
        Assert.Equal(2, Regex.Matches(page, "<input id=\"Repeater1_ctl\\d+_chkSel_\\d+\" type=\"checkbox\" name=\"[^\"]+\" checked=\"checked\"").Count);
    }
}
