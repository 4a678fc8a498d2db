/*
 * Serves published posts (StatusId 1) as a list, a detail page and a search, plus child-action
 * partials for a post's comments and the five latest-commented and most-commented posts. Comments
 * can be created, edited and deleted through anti-forgery-protected POSTs that return partials.
 * New and edited comments are saved with status 3 or 4 rather than 1, so they stay out of every
 * listing that filters on status 1. All actions share one ApplicationDbContext, which is released
 * in Dispose. Create and edit read the post id from the referring page's URL, so they only work
 * when posted from a page whose path carries that id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Mvc;
using Kodlarim.Models;
using Kodlarim.Helpers;
using Microsoft.AspNet.Identity;
using Microsoft.Ajax.Utilities;

namespace Kodlarim.Controllers
{
    public class PostController : Controller
    {
        #region Private

        #region Fields

        /// <summary>
        /// One context per controller instance, shared by every action and disposed in Dispose.
        /// </summary>
        private readonly ApplicationDbContext _db = new ApplicationDbContext();

        #endregion

        #endregion
        #region Public

        #region Posts
        #region Index

        public ActionResult Index()
        {
            // ToList runs the query here, so the view gets materialized posts, newest first.
            var posts = _db.Post.Where(p => p.StatusId == 1).OrderByDescending(p => p.PostedDate).ToList();

            return View(posts);
        }
        #endregion
        #region Details

        public ActionResult Details(int? id, string postTitle)
        {
            if (id == null)
            {
                // A missing id is a malformed request, so it gets 400 rather than 404.
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }

            var post = _db.Post.Find(id);

            // A post whose status isn't 1 answers 404 exactly like a post that doesn't exist.
            if (post == null || post.StatusId != 1)
            {
                return HttpNotFound();
            }


            #region Seo Url

            var seoUrl = post.Title.ToSeoUrl();
            // A missing title segment becomes an empty string, so it never matches a non-empty
            // slug and always redirects.
            var url = (postTitle ?? "").ToLower();
            // Any mismatch redirects to the same id with the canonical slug, so each post ends up
            // under one URL; for example, "/My-Post" is lowercased and redirected only if the slug
            // differs from "my-post".
            if (seoUrl != url)
            {
                return RedirectToAction("Details", "Post", new { id = post.PostId, postTitle = seoUrl });
            }

            #endregion

            return View(post);
        }
        #endregion
        #region Search

        public ActionResult Search(string keyword)
        {
            // Matches the keyword in the title or the body, returning only published posts in no
            // explicit order.
            var result = _db.Post.Where(p => p.StatusId == 1 && (p.Title.Contains(keyword) || p.Text.Contains(keyword))).ToList();

            return View(result);
        }
        #endregion
        #endregion
        #region Comments

        #region CommentList

        [ChildActionOnly]
        public PartialViewResult _CommentList(int? id)
        {
            // Only approved comments are returned, oldest first, so a thread reads in posting
            // order.
            var comments = _db.Comment
                .Where(c => c.Post.PostId == id && c.StatusId == 1)
                .OrderBy(c => c.PostedDateTime)
                .ToList();
            return PartialView(comments);
        }

        #endregion

        #region Latest Commented

        [ChildActionOnly]
        public ActionResult _LastCommented()
        {
            // Groups approved comments on published posts by post, ranks each group by its newest
            // comment and keeps the first five posts. Posts with no approved comments can never
            // appear.
            var lastCommentedPosts = _db.Comment
                .Include("Post")
                .Where(c => c.Post.StatusId == 1 && c.StatusId == 1)
                .GroupBy(c => c.Post)
                .OrderByDescending(comments => comments.Max(c => c.PostedDateTime))
                .Select(comments => comments.Key)
                .Take(5)
                .ToList();
            return PartialView(lastCommentedPosts);
        }

        #endregion

        #region MostCommented

        [ChildActionOnly]
        public ActionResult _MostCommented()
        {
            var mostCommentedPosts = _db.Comment
                .Include("Post").Where(c => c.Post.StatusId == 1 && c.StatusId == 1)
                .GroupBy(c => c.Post)
                .OrderByDescending(comments => comments.Count())
                .Select(comments => comments.Key)
                .Take(5)
                .ToList();

            return PartialView(mostCommentedPosts);
        }

        #endregion

        #region Delete

        [HttpPost]
        [ValidateAntiForgeryToken]
        public PartialViewResult _DeleteComment(int commentId)
        {
            // The error message is set before the check, so any path that doesn't delete returns
            // it; on success the view receives both messages.
            ViewBag.ErrorMessage = "Error deleting comment. Please try again later";
            var findComment = _db.Comment.Find(commentId);
            // Only the comment's author can delete it; an unknown id or someone else's comment
            // leaves just the error message.
            if (findComment != null && findComment.ApplicationUser.Id == User.Identity.GetUserId())
            {
                _db.Comment.Remove(findComment);
                _db.SaveChanges();
                ViewBag.SuccessMessage = "Your comment has been deleted.";
            }
            return PartialView("_DeleteComment");
        }

        #endregion

        #region Create

        [ChildActionOnly]
        public ActionResult _NewComment()
        {
            return View();
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public PartialViewResult _NewComment(string commentText)
        {

            // Without a referrer, nothing is validated or saved and the bare partial is returned.
            if (Request.UrlReferrer != null)
            {
                if (HttpContext.User.Identity.GetUserId() == null)
                {
                    ViewBag.ValidateMessage = "Please login before sending comment.";
                }
                else if (commentText.IsNullOrWhiteSpace())
                {
                    ViewBag.ValidateMessage = "Comment can not be empty.";
                }
                else
                {
                    var comment = new Comment();
                    comment.Text = commentText.Trim();
                    // For a referrer path "/Post/12/some-title", Segments is "/", "Post/", "12/",
                    // "some-title", so index 2 yields "12". A non-numeric segment makes int.Parse
                    // throw.
                    var postId = int.Parse(Request.UrlReferrer.Segments[2].Replace("/", ""));
                    comment.Post = _db.Post.Find(postId);
                    var userId = HttpContext.User.Identity.GetUserId();
                    comment.ApplicationUser = _db.Users.Find(userId);
                    comment.PostedDateTime = DateTime.Now;
                    // Status 3 keeps the new comment out of the approved lists.
                    comment.StatusId = 3;
                    if (ModelState.IsValid)
                    {
                        _db.Comment.Add(comment);
                        _db.SaveChanges();
                        ViewBag.SuccessMessage = "Your comment has been sent. The comment will be published after admin approval.";
                    }
                    else
                    {
                        ViewBag.ErrorMessage = "An error occurred.";
                    }
                }
            }
            return PartialView("_NewComment");
        }

        #endregion

        #region Edit

        [HttpPost]
        [ValidateAntiForgeryToken]
        public PartialViewResult _EditComment(int commentId, string commentText, string postedDateTime)
        {
            // The same author-only rule as delete applies; otherwise no message is set.
            var comment = _db.Comment.Find(commentId);
            if (comment != null && comment.ApplicationUser.Id == User.Identity.GetUserId())
            {
                comment.Text = commentText.Trim();
                var postId = int.Parse(Request.UrlReferrer.Segments[2].Replace("/", ""));
                comment.Post = _db.Post.Find(postId);
                var userId = HttpContext.User.Identity.GetUserId();
                comment.ApplicationUser = _db.Users.Find(userId);
                // The original posting time comes back from the form and is parsed with the
                // current culture; EditedDateTime records the change.
                comment.PostedDateTime = Convert.ToDateTime(postedDateTime);
                comment.EditedDateTime = DateTime.Now;
                // Status 4 hides the edited comment from the approved lists again.
                comment.StatusId = 4;
                if (ModelState.IsValid)
                {
                    // Marking the entry Modified makes SaveChanges write every column of the
                    // comment row.
                    _db.Entry(comment).State = EntityState.Modified;
                    _db.SaveChanges();
                    ViewBag.SuccessMessage = "Your comment has been changed. The comment will be published after admin approval.";
                }
                else
                {
                    ViewBag.ErrorMessage = "Error saving comment. Please try again later.";
                }
            }
            return PartialView("_EditComment");
        }

        #endregion

        #endregion
        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // The context is disposed only on an explicit dispose, not from the finalizer path.
            if (disposing)
            {
                _db.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #endregion
    }
}
