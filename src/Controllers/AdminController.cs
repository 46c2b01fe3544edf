/*
 * Serves the admin pages: the form views, a login that sets Session["Admin"], and POST handlers
 * that add catalogue entries and news items or delete catalogue entries and user accounts, all
 * through one myDBEntities context. Each POST handler first checks Session["Admin"] and renders
 * the adminLogin view when it is null, so login must succeed earlier in the same session before
 * any change is saved. A successful change redirects to index, and a failed one returns to the
 * form view or redirects back to it.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Anime.Models;
namespace Anime.Controllers
{
    public class AdminController : Controller
    {
        /// <summary>
        /// One context per controller instance, shared by every action that instance handles.
        /// </summary>
        private myDBEntities db = new myDBEntities();
        public ActionResult index()
        {
            return View();
        }
        public ActionResult adminLogin()
        {
            return View();
        }
        public ActionResult addAnime()
        {
            return View();
        }
        [HttpPost]
        public ActionResult add(store s)
        {
            if (Session["Admin"] == null) { return View("adminLogin"); }
            if (ModelState.IsValid)
            {
                // Each uploaded file is saved under /Files by its bare file name, and s.image is
                // overwritten once per file, so with several files the last one's path is kept;
                // with no files, image keeps the value bound from the form.
                for (int i = 0; i < Request.Files.Count; i++)
                {
                    HttpPostedFileBase file = Request.Files[i];
                    String fileName = System.IO.Path.GetFileName(file.FileName);
                    file.SaveAs(Server.MapPath("/Files/" + fileName));
                    s.image = "/Files/" + fileName;
                }
                db.store.Add(s);
                db.SaveChanges();
                return RedirectToAction("index");

            }
            return View("addAnime");

        }
        public ActionResult addNews()
        {
            return View();
        }

        [HttpPost]
        public ActionResult addnews(about a)
        {
            if (Session["Admin"] == null) { return View("adminLogin"); }
            if (ModelState.IsValid)
            {
                db.about.Add(a);
                db.SaveChanges();
                return RedirectToAction("index");
            }
            return View("addNews");

        }
        public ActionResult removeAnime()
        {
            return View();
        }
        [HttpPost]
        public ActionResult remove(string code)
        {
            if (Session["Admin"] == null) { return View("adminLogin"); }
            // Find looks the entry up by its primary key, using the posted code.
            store s = db.store.Find(code);
            if (s == null)
            {
                HttpNotFound();
            }
            else
            {
                if (ModelState.IsValid)
                {
                    db.store.Remove(s);
                    db.SaveChanges();
                    return RedirectToAction("index");
                }
                return RedirectToAction("removeAnime");
            }
            return RedirectToAction("removeAnime");

        }
        public ActionResult login()
        {
            String Id = Request["Id"];
            String pass = Request["password"];
            String email = Request["email"];
            String name = Request["name"];
            // The admin is looked up by the posted Id, and name, email and password must each
            // equal the stored row under case-sensitive ordinal comparison before the session is
            // marked as logged in.
            admins ad = db.admins.Find(Id);
            if (ad != null)
            {
                if (email.Equals(ad.email) && pass.Equals(ad.password) && name.Equals(ad.name))
                {
                    // Storing the Id here is what every admin POST handler checks for.
                    Session["Admin"] = Id;
                    return RedirectToAction("index", "Admin");
                }
                else { return View("adminLogin"); }
            }
            return View("adminLogin");
        }
        public ActionResult removeUser()
        {
            return View();
        }
        [HttpPost]
        public ActionResult deleteUser(string username)
        {
            if (Session["Admin"] == null) { return View("adminLogin"); }
            // Find treats the posted username as the primary key of the users table.
            users u = db.users.Find(username);
            if (u == null)
            {
                HttpNotFound();
            }
            else
            {
                if (ModelState.IsValid)
                {
                    db.users.Remove(u);
                    db.SaveChanges();
                    return RedirectToAction("index");
                }
                return RedirectToAction("removeUser");

            }
            return RedirectToAction("removeUser");
        }
    }
}
