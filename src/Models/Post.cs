/*
 * Holds a post's stored fields; by Entity Framework convention, PostId is its primary key.
 */
using System;

namespace Kodlarim.Models
{
    public class Post
    {
        public int PostId { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public DateTime PostedDate { get; set; }
        public int StatusId { get; set; }
    }
}
