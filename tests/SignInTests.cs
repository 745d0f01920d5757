/// <summary>
/// Checks that the sign-in page writes the UserState cookie in the same format Browser sends, that
/// alice with her password reaches Home, and that a wrong password is sent away with a redirect
/// instead.
/// </summary>
[Collection("site")]
public class SignInTests(Site site)
{
    [Fact]
    public void StandInCookieSignsInAUserOfUsersSqlAndAWrongPasswordDoesNot()
    {
        string page = site.Visitor().Get("/stubs/login.html");
        Assert.Contains("'UserState=LoginName=' + encodeURIComponent(this.LoginName.value) + '&Password=' + encodeURIComponent(this.Password.value) + '; path=/'", page);

        Assert.Contains(">个人主页</a>", new Browser(site.BaseUrl, "alice", "alice123").Get("/User/UserZone/Cut/Home.aspx"));
        // Response is used rather than Get because redirects are not followed, and Get would fail
        // on the 3xx status.
        var refused = new Browser(site.BaseUrl, "alice", "wrong").Response("/User/UserZone/Cut/Home.aspx");
        Assert.EndsWith("/User/UserZone/Cut/Default.aspx", refused.Headers.Location.ToString());
        Assert.EndsWith("/stubs/login.html", new Browser(site.BaseUrl, "alice", "wrong").Response("/User/UserZone/Pcutlist.aspx").Headers.Location.ToString());
    }
}
