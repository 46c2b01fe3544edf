/*
 * Tests the running site end to end through one shared Site fixture. xUnit builds a new instance
 * for each test, so each test gets its own client with its own cookies and a fresh name. That name
 * serves as username, admin id and anime code, which keeps tests from clashing in the shared
 * database. The Register, Login and AdminLogin helpers post forms through Go and return the path
 * where the client landed. Tests then assert on those paths and on text in the page bodies.
 */
using Xunit;
using static Anime.Tests.Site;

namespace Anime.Tests
{
    public class SiteTests : IClassFixture<Site>
    {
        readonly HttpClient browser = Browser();
        /// <summary>
        /// 32 hex digits from a GUID cut down to 12, for example 3f2a9c0b1d4e.
        /// </summary>
        readonly string name = Guid.NewGuid().ToString("N")[..12];

        async Task Register(string picture = null)
        {
            // The picture name defaults to the user's name plus .png; a successful registration
            // redirects to /Users/login.
            var (path, _) = await Go(browser, "/Users/Register", Upload("profile", picture ?? name + ".png", "firstname", "Ann", "lastname", "Lee",
                "email", "ann@example.com", "password", "pw1", "secretquestion", "Pet?", "secretanswer", "cat", "username", name));
            Assert.Equal("/Users/login", path);
        }

        /// <summary>
        /// A wrong password lands back on /Users/login and a right one lands on /Home/mainIndex.
        /// </summary>
        async Task<string> Login(string password = "pw1") => (await Go(browser, "/Users/login", Form("username", name, "password", password))).Path;

        async Task<string> AdminLogin(string password = "pw")
        {
            // OR IGNORE makes a second call in the same test harmless; the stored password is
            // always pw, so only the form's password changes.
            Sql("INSERT OR IGNORE INTO admins VALUES (@1, 'root', 'root@example.com', 'pw')", name);
            return (await Go(browser, "/Admin/login", Form("Id", name, "name", "root", "email", "root@example.com", "password", password))).Path;
        }

        [Theory]
        [InlineData("/", "/Home/store")]
        [InlineData("/Home/mainIndex", "/Home/logout")]
        [InlineData("/Home/contact", "Contact")]
        [InlineData("/Home/collections", "Collections")]
        [InlineData("/Home/login", "/Admin/adminLogin")]
        [InlineData("/Users/Index", "/Users/forgetpassword")]
        [InlineData("/Admin", "/Admin/removeUser")]
        public async Task PagesShowTheirViews(string url, string shown) => Assert.Contains(shown, (await Go(browser, url)).Body);

        [Fact]
        public async Task RegisterStoresUserWithPictureOrShowsTheMessages()
        {
            // CheckUserName answers "false" while the name is free and "true" once it is taken.
            Assert.Equal("false", (await Go(browser, "/Users/CheckUserName?username=" + name)).Body);
            await Register();
            Assert.True(File.Exists(Path.Combine(Root, "src/Files", name + ".png")));
            Assert.Equal("true", (await Go(browser, "/Users/CheckUserName?username=" + name)).Body);
            // Registers the same username again with no last name; the page shown again should
            // carry both the duplicate message and the missing-field message.
            var (path, body) = await Go(browser, "/Users/Register", Upload("profile", "p.png", "firstname", "B", "username", name));
            Assert.Equal("/Users/Register", path);
            Assert.Contains("User already Exist with same User Name!", body);
            Assert.Contains("Please Enter Last Name", body);
        }

        [Fact]
        public async Task LoginFillsTheSessionUntilLogout()
        {
            await Register();
            Assert.Equal("/Users/login", await Login("wrong"));
            Assert.Equal("/Home/mainIndex", await Login());
            // Puts the name in the first two columns of a store row so MyList can be looked up by
            // it.
            Sql("INSERT INTO store VALUES (@1, @1, 'Drama', 'Calm', '/Files/m.png')", name);
            Assert.Contains($"<p>{name} <img", (await Go(browser, "/Home/MyList?code=" + name)).Body);
            var (_, body) = await Go(browser, "/Home/account");
            Assert.Contains($"<h1>Ann Lee</h1>\n<p>ann@example.com <img src=\"/Files/{name}.png\" /></p>\n    <p>{name}</p>", body);
            Assert.Equal("/Users/login", (await Go(browser, "/Home/logout")).Path);
            // After logout the session no longer holds the user, so the account page drops the
            // name.
            Assert.DoesNotContain("Ann", (await Go(browser, "/Home/account")).Body);
        }

        [Fact]
        public async Task ResetPasswordNeedsTheSecretAnswer()
        {
            await Register("\"\"");
            // checkUser returns the secret question as a JSON string, or false for an unknown
            // user.
            Assert.Equal("\"Pet?\"", (await Go(browser, "/Users/checkUser?username=" + name)).Body);
            Assert.Equal("false", (await Go(browser, "/Users/checkUser?username=nobody")).Body);
            // A wrong answer sends the user back to forgetpassword, and the right answer shows the
            // form with the username filled in.
            Assert.Equal("/Users/forgetpassword", (await Go(browser, "/Users/resetPassword", Form("username", name, "secretanswer", "dog"))).Path);
            Assert.Contains($"value=\"{name}\"", (await Go(browser, "/Users/resetPassword", Form("username", name, "secretanswer", "cat"))).Body);
            Assert.Equal("/Users/login", (await Go(browser, "/Users/EditPassword", Form("username", name, "secretanswer", "cat", "password", "pw2"))).Path);
            // The old password must fail after the change.
            Assert.Equal("/Users/login", await Login());
            Assert.Equal("/Home/mainIndex", await Login("pw2"));
        }

        [Fact]
        public async Task AdminLoginNeedsEveryFieldToMatch()
        {
            Assert.Equal("/Admin/login", await AdminLogin("wrong"));
            Assert.Equal("/Admin", await AdminLogin());
        }

        [Fact]
        public async Task AdminAddsAndRemovesAnime()
        {
            await AdminLogin();
            var anime = new[] { "code", name, "name", "Mononoke", "category", "Horror", "discription", "Medicine seller" };
            // anime[..6] leaves out the description pair, so the add form should come back with
            // the required message.
            Assert.Contains("This Field is Required", (await Go(browser, "/Admin/add", Upload("image", "x.png", anime[..6]))).Body);
            Assert.Equal("/Admin", (await Go(browser, "/Admin/add", Upload("image", name + ".png", anime))).Path);
            Assert.Contains($"{name} Mononoke Horror Medicine seller <img src=\"/Files/{name}.png\" /> <a href=\"/Home/MyList?code={name}\"", (await Go(browser, "/Home/store")).Body);
            Assert.Equal("/Admin", (await Go(browser, "/Admin/remove", Form("code", name))).Path);
            Assert.DoesNotContain(name, (await Go(browser, "/Home/store")).Body);
            // A second removal finds no anime and lands on removeAnime instead of /Admin.
            Assert.Equal("/Admin/removeAnime", (await Go(browser, "/Admin/remove", Form("code", name))).Path);
        }

        [Fact]
        public async Task AdminAddsNews()
        {
            // A random Id keeps repeated runs from reusing a news id.
            var id = Random.Shared.Next().ToString();
            await AdminLogin();
            Assert.Contains("This field is Required", (await Go(browser, "/Admin/addnews", Form("Id", id, "heading", name))).Body);
            Assert.Equal("/Admin", (await Go(browser, "/Admin/addnews", Form("Id", id, "heading", name, "news", "Out now"))).Path);
            Assert.Contains($"<h2>{name}</h2><p>Out now</p>", (await Go(browser, "/Home/about")).Body);
        }

        [Fact]
        public async Task AdminRemovesUser()
        {
            await Register();
            // Without an admin login, the delete stays on /Admin/deleteUser.
            Assert.Equal("/Admin/deleteUser", (await Go(browser, "/Admin/deleteUser", Form("username", name))).Path);
            await AdminLogin();
            Assert.Equal("/Admin", (await Go(browser, "/Admin/deleteUser", Form("username", name))).Path);
            Assert.Equal("/Users/login", await Login());
            // Deleting a user who is already gone lands on removeUser.
            Assert.Equal("/Admin/removeUser", (await Go(browser, "/Admin/deleteUser", Form("username", name))).Path);
        }
    }
}
