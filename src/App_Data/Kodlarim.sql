CREATE TABLE ApplicationUsers (Id TEXT PRIMARY KEY, UserName TEXT);
CREATE TABLE Posts (PostId INTEGER PRIMARY KEY, Title TEXT, Text TEXT, PostedDate DATETIME, StatusId INT);
CREATE TABLE Comments (CommentId INTEGER PRIMARY KEY, Text TEXT, PostedDateTime DATETIME, EditedDateTime DATETIME,
  StatusId INT, Post_PostId INT, ApplicationUser_Id TEXT);
INSERT INTO ApplicationUsers VALUES ('1', 'ali'), ('2', 'ayse');
INSERT INTO Posts VALUES (1, 'Hello World', 'The first post of the blog.', '2026-01-01', 1),
  (2, 'Entity Framework Tips', 'Include loads related data.', '2026-02-01', 1),
  (3, 'Draft', 'A blog draft.', '2026-03-01', 2);
INSERT INTO Comments VALUES (1, 'Nice', '2026-01-02', NULL, 1, 1, '1'), (2, 'Thanks', '2026-01-03', NULL, 3, 2, '2'),
  (3, 'Great', '2026-01-04', NULL, 1, 1, '1'), (4, 'Useful', '2026-02-02', NULL, 1, 2, '2'),
  (5, 'Waiting', '2026-02-03', NULL, 3, 2, '2');
