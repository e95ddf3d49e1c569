/*
 * Holds the book data access behind IBookStore, along with a search controller for signed-in users
 * whose actions only render views. BookStore opens a new Database1Entities8 context for each call
 * and disposes it before returning, so no context outlives a call. As a result, getData hands back
 * a list that is detached from any context. IsExist and deleteBook look books up with Find, which
 * uses the book name as the key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Online_Book_Store_Project.Models
{
    [Authorize]

    public class SearchController : Controller
    {
      
        // GET: Search
        public ActionResult IndexSearch()
        {
            return View();
        }

        [HttpPost]
        public ActionResult result()
        {
            return View("result");
        }
           
    }

    public interface IBookStore
    {
        void save(Book book);
        List<Book> getData();
        Boolean IsExist(string name);
        Boolean deleteBook(string name);


    }
    public class BookStore : IBookStore
    {

        public void save(Book book)
        {

            using (Database1Entities8 s1 = new Database1Entities8())
            {
                // Every saved book gets the Location Files, which matches the folder that the
                // upload writes its PDF into.
                book.Location = "Files";
                s1.Books.Add(book);
                s1.SaveChanges();
            }
        }



        public List<Book> getData()
        {

            using (Database1Entities8 s1 = new Database1Entities8())
            {
                return s1.Books.ToList();
            }
        }
        public Boolean IsExist(string name)
        {
            using (Database1Entities8 s1 = new Database1Entities8())
            {
                if (s1.Books.Find(name) != null)
                {
                    return true;
                }
                return false;
            }

        }

        public Boolean deleteBook(String name)
        {
           
            using (Database1Entities8 s1 = new Database1Entities8())
            {
                Book b = s1.Books.Find(name);
                s1.Books.Remove(b);
                s1.SaveChanges();
            }

            
            return true;
        }

    }
}
