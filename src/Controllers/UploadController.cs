/*
 * Lets the Admin user add a book. Save builds a Book from the posted form and refuses a name the
 * store already has. It then writes the first uploaded file as Name.pdf under the Files folder and
 * saves the record afterwards. Both steps are skipped with a 404 when the name already exists or
 * would lead outside Files.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Online_Book_Store_Project.Models;

namespace Online_Book_Store_Project.Controllers
{
    [Authorize(Users="Admin")]
    public class UploadController : Controller
    {
        private IBookStore book;

        public UploadController(IBookStore b)
        {
            book = b;
        }
        public ActionResult Upload()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Save()
        {

            Book b = new Book();
            b.Name = Request["Book"];
            b.Price = int.Parse(Request["Price"]);
            b.Catagory_ = Request["C"];
            b.Author = Request["Name"];
            if (book.IsExist(b.Name))
            {
                return HttpNotFound();
            }
            string root = System.IO.Path.GetFullPath(Server.MapPath("~/Files"));
            // Adding the separator stops the prefix check below from accepting a sibling folder
            // whose name starts with Files.
            if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                root += System.IO.Path.DirectorySeparatorChar;
            }
            string target = System.IO.Path.GetFullPath(System.IO.Path.Combine(root, b.Name + ".pdf"));
            if (!target.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                return HttpNotFound();
            }
            HttpPostedFileBase file = Request.Files[0];
            file.SaveAs(target);

            book.save(b);



            return RedirectToAction("../Home/Index");
        }
    }
}
