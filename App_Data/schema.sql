-- The site's database (SQLite). Users creates it from this file when the database file is missing.
CREATE TABLE Users (
    UserId INTEGER PRIMARY KEY AUTOINCREMENT,
    Email TEXT NOT NULL UNIQUE COLLATE NOCASE,
    Password TEXT NOT NULL,
    FirstName TEXT NOT NULL DEFAULT '',
    Gender TEXT NOT NULL DEFAULT '',
    Status TEXT NOT NULL DEFAULT '',
    Birthday TEXT NOT NULL DEFAULT '',
    City TEXT NOT NULL DEFAULT '',
    State TEXT NOT NULL DEFAULT '',
    ZipCode TEXT NOT NULL DEFAULT '',
    Country TEXT NOT NULL DEFAULT '',
    Description TEXT NOT NULL DEFAULT '',
    Video TEXT NOT NULL DEFAULT '',
    PermissionId INTEGER NOT NULL DEFAULT 1,
    AutoMessagePerm INTEGER NOT NULL DEFAULT 0,
    TotalView INTEGER NOT NULL DEFAULT 0,
    IsDeleted INTEGER NOT NULL DEFAULT 0
);

-- A member's contacts and groups; a group has IsGroup = 1 and its members in GroupContacts.
CREATE TABLE Contacts (
    ContactId INTEGER PRIMARY KEY AUTOINCREMENT,
    UserId INTEGER NOT NULL,
    IsGroup INTEGER NOT NULL DEFAULT 0,
    NickName TEXT NOT NULL,
    EMail TEXT NOT NULL DEFAULT '' COLLATE NOCASE
);

CREATE TABLE GroupContacts (
    GroupId INTEGER NOT NULL,
    ContactId INTEGER NOT NULL,
    PRIMARY KEY (GroupId, ContactId)
);

CREATE TABLE Favorites (
    UserId INTEGER NOT NULL,
    FavoriteId INTEGER NOT NULL,
    PRIMARY KEY (UserId, FavoriteId)
);

CREATE TABLE Messages (
    MessageId INTEGER PRIMARY KEY AUTOINCREMENT,
    SenderId INTEGER NOT NULL,
    FileName TEXT NOT NULL,
    Body TEXT NOT NULL,
    Created TEXT NOT NULL,
    SenderDeleted INTEGER NOT NULL DEFAULT 0
);

-- One row for each address a message went to; RecipientId is 0 for an address that is no member's.
CREATE TABLE Recipients (
    MessageId INTEGER NOT NULL,
    RecipientId INTEGER NOT NULL,
    EMail TEXT NOT NULL COLLATE NOCASE,
    IsRead INTEGER NOT NULL DEFAULT 0,
    IsJunk INTEGER NOT NULL DEFAULT 0,
    IsDeleted INTEGER NOT NULL DEFAULT 0,
    PRIMARY KEY (MessageId, EMail)
);
