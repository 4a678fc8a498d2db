/* Stand-in for System.Data.SQLite's Windows-only SQLite.Interop.dll: the functions called, over Debian's libsqlite3. */
#include <sqlite3.h>
#include <string.h>

static const char *len(const char *text, int *n) { *n = text ? strlen(text) : 0; return text; }

#define TEXT(name, call) const char *name(sqlite3_stmt *s, int i, int *n) { return len((const char *)call(s, i), n); }
TEXT(sqlite3_column_name_interop, sqlite3_column_name)
TEXT(sqlite3_column_decltype_interop, sqlite3_column_decltype)
TEXT(sqlite3_column_text_interop, sqlite3_column_text)
TEXT(sqlite3_bind_parameter_name_interop, sqlite3_bind_parameter_name)
const char *sqlite3_errmsg_interop(sqlite3 *db, int *n) { return len(sqlite3_errmsg(db), n); }
int sqlite3_close_interop(sqlite3 *db) { return sqlite3_close_v2(db); }
int sqlite3_finalize_interop(sqlite3_stmt *s) { return sqlite3_finalize(s); }
int sqlite3_reset_interop(sqlite3_stmt *s) { return sqlite3_reset(s); }
int sqlite3_changes_interop(sqlite3 *db) { return sqlite3_changes(db); }

int sqlite3_prepare_interop(sqlite3 *db, const char *sql, int n, sqlite3_stmt **s, const char **tail, int *left)
{
    int rc = sqlite3_prepare_v2(db, sql, n, s, tail);
    *left = n - (*tail - sql);
    return rc;
}

static void last_rows_affected(sqlite3_context *c, int argc, sqlite3_value **v)
{
    sqlite3_result_int(c, sqlite3_changes(sqlite3_context_db_handle(c)));
}

static void charindex(sqlite3_context *c, int argc, sqlite3_value **v)
{
    const char *needle = (const char *)sqlite3_value_text(v[0]), *text = (const char *)sqlite3_value_text(v[1]), *at;
    int i = 0;
    if (!needle || !text) return;
    if ((at = strstr(text, needle)))
        for (i = 1; text < at; text++) i += (*text & 0xC0) != 0x80;
    sqlite3_result_int(c, i);
}

int sqlite3_open_interop(const char *file, const char *vfs, int flags, int extFuncs, sqlite3 **db)
{
    int rc = sqlite3_open_v2(file, db, flags, vfs);
    sqlite3_create_function(*db, "last_rows_affected", 0, SQLITE_UTF8, 0, last_rows_affected, 0, 0);
    sqlite3_create_function(*db, "charindex", 2, SQLITE_UTF8, 0, charindex, 0, 0);
    return rc;
}
