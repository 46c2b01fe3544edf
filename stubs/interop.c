/* Stand-in for the native SQLite.Interop.dll of System.Data.SQLite, which is not served for linux-arm64:
   the System.Data.SQLite-specific functions that the site calls, each a wrapper over the public SQLite API. */
#include <string.h>
#include <sqlite3.h>

int sqlite3_open_interop(const char *file, const char *vfs, int flags, int ext, sqlite3 **db)
{
  return sqlite3_open_v2(file, db, flags, vfs);
}

int sqlite3_close_interop(sqlite3 *db) { return sqlite3_close_v2(db); }
int sqlite3_finalize_interop(sqlite3_stmt *stmt) { return sqlite3_finalize(stmt); }
int sqlite3_reset_interop(sqlite3_stmt *stmt) { return sqlite3_reset(stmt); }
int sqlite3_changes_interop(sqlite3 *db) { return sqlite3_changes(db); }

int sqlite3_prepare_interop(sqlite3 *db, const char *sql, int bytes, sqlite3_stmt **stmt, const char **rest, int *restBytes)
{
  int rc = sqlite3_prepare_v2(db, sql, bytes, stmt, rest);
  *restBytes = bytes - (int)(*rest - sql);
  return rc;
}

const char *sqlite3_errmsg_interop(sqlite3 *db, int *len)
{
  const char *text = sqlite3_errmsg(db);
  *len = strlen(text);
  return text;
}

const char *sqlite3_column_text_interop(sqlite3_stmt *stmt, int i, int *len)
{
  const char *text = (const char *)sqlite3_column_text(stmt, i);
  *len = sqlite3_column_bytes(stmt, i);
  return text;
}

#define MEASURED(name) const char *name##_interop(sqlite3_stmt *stmt, int i, int *len) \
  { const char *text = name(stmt, i); *len = text ? strlen(text) : 0; return text; }
MEASURED(sqlite3_column_decltype)
MEASURED(sqlite3_column_name)
MEASURED(sqlite3_bind_parameter_name)
