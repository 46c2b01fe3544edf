/*
 * Renders the public site pages and keeps a per-session list of catalogue codes. MyList stores a
 * posted code under the numbered session keys AnimeCode1, AnimeCode2 and so on, and raises
 * Session["TotalItem"]. account and MyList both rebuild store entities from those keys in order.
 * UsersController's Login resets the counter to 0, and logout abandons the session, which drops
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Anime.Models;

namespace Anime.Controllers
{
    public class HomeController : Controller
    {
        private myDBEntities db = new myDBEntities();
        public ActionResult index()
        {

            return View();
        }
        public ActionResult logout()
        {
            Session["username"] = null;
            Session.Abandon();
            return RedirectToAction("login", "Users");
        }
        public ActionResult mainIndex()
        {

            return View();
        }
        public ActionResult contact()
        {
            return View();
        }
        public ActionResult collections()
        {
            return View();
        }
        public ActionResult store()
        {
            if (ModelState.IsValid)
            {
                return View(db.store.ToList());
            }
            return View();
        }
        public ActionResult about()
        {
            if (ModelState.IsValid)
            {
                return View(db.about.ToList());
            }
            return View();
        }
        public ActionResult login()
        {
            return View();
        }
        public ActionResult account()
        {
            List<Models.store> myList = new List<Models.store>();
            // Convert.ToInt32 of a missing session entry gives 0, so before any item is added the
            // loop is skipped and ViewBag.Name is an empty list.
            int TotalItem = Convert.ToInt32(Session["TotalItem"]);
            for (int i = 1; i <= TotalItem; i++)
            {
                var sessionName = "AnimeCode" + i.ToString();
                String code = Session[sessionName].ToString();
                store s = db.store.Find(code);
                // Find returns null for a code no longer in the store, and that null is added to
                // the list as is.
                myList.Add(s);
            }
            ViewBag.Name = myList;
            return View();
        }
        public ActionResult MyList()
        {
            String sessionName = null;
            String code = Request["code"];
            int TotalItem;
            // Only a request carrying code appends to the list. For example, with TotalItem 2 a
            // new code is stored as AnimeCode3 and TotalItem becomes 3. The same code posted twice
            // is stored twice.
            if (code != null)
            {
                TotalItem = Convert.ToInt32(Session["TotalItem"]);
                TotalItem = TotalItem + 1;
                Session["TotalItem"] = TotalItem;
                sessionName = "AnimeCode" + TotalItem.ToString();
                Session[sessionName] = code;
            }
            TotalItem = Convert.ToInt32(Session["TotalItem"]);
            List<Anime.Models.store> myList = new List<Models.store>();
            for (int i = 1; i <= TotalItem; i++)
            {
                sessionName = "AnimeCode" + i.ToString();
                code = Session[sessionName].ToString();
                store s = db.store.Find(code);
                myList.Add(s);
            }
            return View(myList);
        }
    }
}
