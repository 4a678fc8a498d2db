/*
 * Stores a comment by a user on a post; the virtual references let Entity Framework load that post
 * and author lazily.
 */
using System;

namespace Kodlarim.Models
{
    public class Comment
    {
        public int CommentId { get; set; }
        public string Text { get; set; }
        public virtual Post Post { get; set; }
        public virtual ApplicationUser ApplicationUser { get; set; }
        public DateTime PostedDateTime { get; set; }
        public DateTime? EditedDateTime { get; set; }
        public int StatusId { get; set; }
    }
}
