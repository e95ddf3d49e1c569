/*
 * Shows the sign-up form; on post, it creates the account from the User and Password form fields
 * through the injected user store and redirects to the home page.
 */
using Online_Book_Store_Project.Models;
using System;
using System.Web;
using System.Web.Mvc;

namespace Online_Book_Store_Project.Controllers

{
    public class SignUpController : Controller
    {
        public IUserStore user;
        public SignUpController(IUserStore s)
        {
            user = s;
        }
        // GET: SignUp
        public ActionResult SignUp()
        {
           return View();
        }

        [HttpPost]
        public ActionResult Save()
        {
            user.save(Request["User"], Request["Password"]);
            return RedirectToAction("../Home/Index");
        }
    }
}
