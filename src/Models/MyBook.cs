/*
 * Plain data holder for one book entry; its strings start as "" and its list starts empty, so none
 * of them begins as null.
 */
using System.Collections.Generic;

namespace MangaBook.Models
{
    class MyBook
    {
        public int Number { get; set; }
        public string APath { get; set; } = "";
        public string Alias { get; set; } = "";
        public string Title { get; set; } = "";
        public List<int> しおり { get; set; } = new List<int>();

        public bool Heart { get; set; }

        public string MyHeart { get; set; }

        public MyBook()
        {
            this.MyHeart = "";
        }
    }
}
