/*
 * Serves the book catalogue to signed-in users through list pages, a JSON lookup of one book and
 * PDF downloads from the Files folder, and lets the Admin user delete a book. Each action reads
 * the catalogue fresh from the injected IBookStore. The book name comes from the request's name
 * value rather than from the action parameters. Downloads go through ResolveInFolder, which keeps
 * the path inside Files.
 */
using Online_Book_Store_Project.Models;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace Online_Book_Store_Project.Controllers

{    [Authorize]

    public class BookController : Controller
    {
        private IBookStore book;

        public BookController(IBookStore b)
        {
            book = b;
        }



        [Authorize(Users="Admin")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteBook()
        {
            
                book.deleteBook(Request["name"]);
                List<Book> list = book.getData();
                return View(list);
            
        }

        public JsonResult getData(String name)
        {
            List<Book> list = book.getData();

            
            for (int i = 0; i < list.Count; i++)
            {

                // The match is exact and case-sensitive, and the first match wins; if no book
                // matches, the result is JSON null.
                if (list[i].Name.Equals(Request["name"]))
                {
                   
                    return Json(list[i], JsonRequestBehavior.AllowGet);
            
                }

            }
            
            return Json(null,JsonRequestBehavior.AllowGet);
            
        }

        public ActionResult IndexBook()
        {
            List<Book> list = book.getData();
            return View(list);
        }
        public FileContentResult DownloadFile(string str)
        {
            string path = ResolveInFolder(Server.MapPath("~/Files"), Request["name"] + ".pdf");
            string contentType = "application/pdf";
            byte[] bytes = System.IO.File.ReadAllBytes(path);
            FileContentResult fc = new FileContentResult(bytes, contentType);
            fc.FileDownloadName = System.IO.Path.GetFileName(path);
            return fc;
        }
        /// <summary>
        /// Returns the full path of fileName under folder, or throws a 404 HttpException if the
        /// name leads outside it. The separator is added to root so that a sibling folder such as
        /// Files2 cannot pass the prefix check. For example, ..\Web.config.pdf resolves into the
        /// parent folder and is rejected.
        /// </summary>
        private static string ResolveInFolder(string folder, string fileName)
        {
            string root = System.IO.Path.GetFullPath(folder);
            if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                root += System.IO.Path.DirectorySeparatorChar;
            }
            string full = System.IO.Path.GetFullPath(System.IO.Path.Combine(root, fileName));
            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                throw new HttpException(404, "File not found");
            }
            return full;
        }
        public ActionResult Hadees()
        {
            List<Book> list = book.getData();
            return View(list);
        }
        public ActionResult Quran()
        {
            List<Book> list = book.getData();
            return View(list);
        }
        public ActionResult OtherIslamic()
        {
            List<Book> list = book.getData();
            return View(list);
        }

    }
    
}
