/*
 * Holds one book's Name, integer Price, Catagory_, Author and Location as settable properties.
 */
namespace Online_Book_Store_Project.Models
{
    public class Book
    {
        public string Name { get; set; }
        public int Price { get; set; }
        public string Catagory_ { get; set; }
        public string Author { get; set; }
        public string Location { get; set; }
    }
}
