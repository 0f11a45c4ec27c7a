CREATE TABLE "User" (id INTEGER PRIMARY KEY AUTOINCREMENT, username TEXT NOT NULL, password TEXT NOT NULL, salt TEXT NOT NULL, name TEXT, last_name TEXT);
CREATE TABLE "Group" (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT NOT NULL);
CREATE TABLE "Module" (id INTEGER PRIMARY KEY AUTOINCREMENT, title TEXT NOT NULL, controller TEXT NOT NULL, "order" INTEGER NOT NULL, show_on_menu BOOLEAN NOT NULL);
CREATE TABLE UserGroups (id INTEGER PRIMARY KEY AUTOINCREMENT, group_id INTEGER NOT NULL REFERENCES "Group"(id) ON DELETE CASCADE, user_id INTEGER NOT NULL REFERENCES "User"(id) ON DELETE CASCADE);
CREATE TABLE ModuleGroupPermissions (id INTEGER PRIMARY KEY AUTOINCREMENT, group_id INTEGER NOT NULL REFERENCES "Group"(id) ON DELETE CASCADE, module_id INTEGER NOT NULL REFERENCES "Module"(id) ON DELETE CASCADE,
  list BOOLEAN NOT NULL, read BOOLEAN NOT NULL, write BOOLEAN NOT NULL, "delete" BOOLEAN NOT NULL);
CREATE TABLE SystemSettings (id INTEGER PRIMARY KEY AUTOINCREMENT, application_name TEXT, theme TEXT, log_items_per_page INTEGER NOT NULL);
CREATE TABLE TeldazoLog (id INTEGER PRIMARY KEY AUTOINCREMENT, "user" TEXT, operation INTEGER NOT NULL, controller TEXT, action TEXT, description TEXT, time DATETIME NOT NULL);

INSERT INTO "Module" (title, controller, "order", show_on_menu) VALUES ('Dashboard', 'Dashboard', 1, 1), ('Groups', 'Group', 2, 1), ('Rights', 'Acl', 3, 1),
  ('Modules', 'Module', 4, 1), ('Users', 'User', 5, 1), ('Event log', 'LogViewer', 6, 1), ('System settings', 'SystemSettings', 7, 1);
INSERT INTO "Group" (name) VALUES ('Administrators');
INSERT INTO ModuleGroupPermissions (group_id, module_id, list, read, write, "delete") SELECT 1, id, 1, 1, 1, 1 FROM "Module";
-- admin's password is "admin": Base64 of SHA-256("teldazo" + "admin")
INSERT INTO "User" (username, password, salt, name, last_name) VALUES ('admin', 'tTzGX7MPrF8tX7rvFyIH3vgD9f6i14vHjgIu1UzOZIs=', 'teldazo', 'Admin', 'Teldazo');
INSERT INTO UserGroups (group_id, user_id) VALUES (1, 1);
INSERT INTO SystemSettings (application_name, theme, log_items_per_page) VALUES ('Teldazo Manager', 'Default', 20);
