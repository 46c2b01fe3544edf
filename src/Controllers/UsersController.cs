/*
 * Handles user registration, login and password reset against the users table. Registration
 * rejects a taken username, saves an optional profile upload under /Files and redirects to login.
 * Login matches username and password, copies the user into session through users.Session_Start,
 * and resets the Session["TotalItem"] counter that HomeController's list uses. Resetting a
 * password takes two posts: resetPassword checks the secret answer and shows the ResetPassword
 * view, then EditPassword checks the answer again before saving the new password.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Anime.Models;

namespace Anime.Controllers
{
    public class UsersController : Controller
    {
        private myDBEntities db = new myDBEntities();

        public ActionResult Index()
        {
            return View();
        }
        public ActionResult login()
        {
            return View();
        }
        public ActionResult Register()
        {
            return View();
        }
        [HttpPost]
        public ActionResult register(users s)
        {
            String username = s.username;
            // A match adds a model error, so IsValid fails and the Register view is shown again.
            users u = db.users.Find(username);
            if (u != null)
            {

                ModelState.AddModelError("username", "User already Exist with same User Name!");
            }
            if (ModelState.IsValid)
            {
                for (int i = 0; i < Request.Files.Count; i++)
                {
                    HttpPostedFileBase file = Request.Files[i];
                    String fileName = System.IO.Path.GetFileName(file.FileName);
                    // A file input left empty arrives with an empty name and is skipped, so
                    // profile is set only for a real upload.
                    if (fileName == "") { continue; }
                    file.SaveAs(Server.MapPath("/Files/" + fileName));
                    s.profile = "/Files/" + fileName;
                }
                db.users.Add(s);
                db.SaveChanges();
                return RedirectToAction("login");

            }
            return View("Register");
        }

        //This action for checking whether the user name already exist or not, user name must be unique.
        public JsonResult CheckUserName()
        {
            String username = Request["username"];
            users u = db.users.Find(username);
            if (u == null)
            {
                // false means the name is free and true means it is taken.
                return Json(false, JsonRequestBehavior.AllowGet);
            }

            return Json(true, JsonRequestBehavior.AllowGet);
        }
        public JsonResult checkUser()
        {
            String username = Request["username"];
            users u = db.users.Find(username);
            if (u == null)
            {
                return Json(false, JsonRequestBehavior.AllowGet);
            }

            // Returns false for an unknown name and otherwise the question text, so the caller
            // must tell a boolean from a string.
            return Json(u.secretquestion, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult Login(users u)
        {
            List<users> myList = db.users.ToList();
            if (u != null)
            {
                foreach (users us in myList)
                {
                    // Every row is scanned and compared with case-sensitive ordinal Equals, and
                    // the first match wins.
                    if (us.username.Equals(u.username) && us.password.Equals(u.password))
                    {
                        us.Session_Start(us);
                        // Resetting the counter makes MyList start numbering again from
                        // AnimeCode1.
                        Session["TotalItem"] = 0;
                        return RedirectToAction("mainIndex", "Home");
                    }
                }
                return RedirectToAction("login");
            }
            return RedirectToAction("login");
        }


        public ActionResult forgetpassword()
        {
            return View();
        }
        [HttpPost]
        public ActionResult resetPassword()
        {
            String username = Request["username"];
            String secretanswer = Request["secretanswer"];
            users u = db.users.Find(username);
            if (u != null && u.secretanswer == secretanswer)
            {
                // The action method is called directly, so the ResetPassword view is rendered with
                // the stored user row.
                return ResetPassword(u);
            }

            return RedirectToAction("forgetpassword");
        }
        public ActionResult ResetPassword(users u)
        {
            return View(u);
        }
        [HttpPost]
        public ActionResult EditPassword(users u)
        {
            // The row is read again and the secret answer checked again, so the password changes
            // only when the posted answer matches the stored one.
            users stored = u == null ? null : db.users.Find(u.username);
            if (stored == null || u.secretanswer == null || stored.secretanswer != u.secretanswer)
            {
                return RedirectToAction("forgetpassword");
            }

            stored.password = u.password;
            db.SaveChanges();

            return RedirectToAction("login");
        }
    }
}
