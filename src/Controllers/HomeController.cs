/*
 * Runs the home page and sign-in: Index lists all books, log shows the login page, Check handles
 * the posted form and LogOut signs the user out. Check sends the name Admin to the
 * FormsAuthentication credential check and sets its auth cookie on success. Every other name goes
 * to the user store's WebSecurity login. In both cases Check sets the TempData flag loginFailed,
 * then redirects to Index on success or back to log on failure.
 */
using Online_Book_Store_Project.Models;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using WebMatrix.WebData;

namespace Online_Book_Store_Project.Controllers

{
    public class HomeController : Controller
    {
        /// <summary>
        /// Kept in TempData, so each visitor's flag lasts until the login page reads it; 1 marks a
        /// failed login, 0 a success.
        /// </summary>
        public int loginFailed { get { return Convert.ToInt32(TempData["loginFailed"]); } set { TempData["loginFailed"] = value; } }
        IUserStore user;
        IBookStore book;

        public HomeController(IUserStore s, IBookStore b) {
            user = s;
            book = b;
        }    
        public ActionResult Index()
        {
            List<Book> list = book.getData();

            return View(list);
        }
        [Authorize]
        public ActionResult LogOut()
        {
            WebSecurity.Logout();
            return RedirectToAction("log");
        }

        public ActionResult log()
        {
            return View();
        }
        [HttpPost]
        public ActionResult Check()
        {
            string u = Request["username"];
            string p = Request["password"];
            // The comparison is case-sensitive, so a name such as admin goes through the user
            // store instead.
            if (u.Equals("Admin"))
            {
                bool auth = FormsAuthentication.Authenticate(u, p);
                if (auth)
                {
                    loginFailed = 0;
                    // Passing false makes the cookie last only for the browser session.
                    FormsAuthentication.SetAuthCookie(u, false);
                    return RedirectToAction("Index");
                }
                else
                {
                    loginFailed = 1;
                    return RedirectToAction("log");
                }
            }

            else if (user.verify(u, p))
            {
                loginFailed = 0;
                return RedirectToAction("Index");
            }

            else
            {
                loginFailed = 1;
                return RedirectToAction("log");
            }


        }


    }
}
