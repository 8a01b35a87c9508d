/*
 * Plain data holder for one page: index, image path, alias and title.
 */
namespace MangaBook.Models
{
    class MyPage
    {
        public int Number { get; set; }
        public string APath { get; set; } = "";
        public string Alias { get; set; } = "";
        public string Title { get; set; } = "";
    }
}
