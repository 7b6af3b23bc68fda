-- The site's tables, for PostgreSQL; applied once to a new database.
CREATE TABLE "Users" (
    "Id" serial PRIMARY KEY, "FirstName" text, "LastName" text, "Email" text, "Password" text,
    "City" text, "Work" text, "From" text, "Study" text, "Profile" text, "Day" text, "JoinDate" text,
    "Sex" text, "Month" text, "Year" text, "Photo" text, "Friends" int, "Type" text);
CREATE TABLE "Posts" (
    "Id" serial PRIMARY KEY, "UserId" int NOT NULL REFERENCES "Users", "Description" text,
    "Photo" text, "Likes" int, "Comments" int, "Privacy" text, "CurrentDate" timestamp, "Status" int,
    "FriendId" int REFERENCES "Users", "PostType" text);
CREATE TABLE "Comments" (
    "Id" serial PRIMARY KEY, "UserId" int NOT NULL REFERENCES "Users",
    "PostId" int NOT NULL REFERENCES "Posts", "Description" text, "Likes" int,
    "CurrentDate" timestamp, "Status" int, "View" text, "FriendId" int REFERENCES "Users");
CREATE TABLE "Likes" (
    "Id" serial PRIMARY KEY, "PostId" int NOT NULL REFERENCES "Posts",
    "UserId" int NOT NULL REFERENCES "Users", "Type" text, "CommentId" int REFERENCES "Comments");
CREATE TABLE "Friends" (
    "Id" serial PRIMARY KEY, "UserId" int NOT NULL REFERENCES "Users",
    "FriendId" int NOT NULL REFERENCES "Users", "Status" int, "Time" timestamp);
CREATE TABLE "Notifications" (
    "Id" serial PRIMARY KEY, "UserId" int NOT NULL REFERENCES "Users", "Note" text, "Time" timestamp,
    "PostId" int NOT NULL REFERENCES "Posts", "CommentId" int REFERENCES "Comments", "Status" int,
    "CurrentDate" timestamp, "FriendId" int REFERENCES "Users", "Liker" int REFERENCES "Users");
