/*
 * Stand-in for SQLite.Interop.dll, the native library of System.Data.SQLite 1.0.115.5
 * (package Stub.System.Data.SQLite.Core.NetStandard), which ships it for linux-x64 only.
 * Built on every machine by the build (see Directory.Build.targets) over Debian's own
 * libsqlite3.so.0, so x86-64 and Arm64 run the same engine.
 *
 * The managed assembly imports every function, standard ones included, under the entry
 * names of its UnsafeNativeMethods declarations (SI + 16 hex digits); each is exported here
 * with the parameters of that declaration. Standard sqlite3_* calls are passed on to the
 * system library; the *_interop calls are written on its public C API, and opening a
 * database adds the SQL functions last_rows_affected and charindex, which the EF6 provider's
 * SQL calls. Calls that need SQLite internals, which the public API does not reach, answer as
 * a failure the managed side handles: sqlite3_context_collseq_interop (no name, and
 * sqlite3_context_collcompare_interop compares as BINARY), sqlite3_table_cursor_interop (-1),
 * sqlite3_cursor_rowid_interop (SQLITE_ERROR), sqlite3_create_disposable_module (NULL);
 * sqlite3_key/sqlite3_rekey accept only an empty key (the system library does not encrypt).
 * Declarations are written here from the SQLite C API, so no sqlite3.h is needed.
 */
#include <stdarg.h>
#include <string.h>

#define SQLITE_OK 0
#define SQLITE_ERROR 1
#define SQLITE_ROW 100

typedef long long i64;
typedef unsigned long long u64;

/* An export that passes its arguments on to the system library's function of the same signature. */
#define FWD(si, ret, fn, params, args) ret fn params; ret si params { return fn args; }
#define FWDV(si, fn, params, args) void fn params; void si params { fn args; }

/* System library functions used by the interop calls below. */
const char *sqlite3_errmsg(void *db);
const char *sqlite3_bind_parameter_name(void *stmt, int i);
const void *sqlite3_value_text(void *v);
const void *sqlite3_value_text16(void *v);
int sqlite3_prepare_v2(void *db, const char *sql, int n, void **stmt, const char **tail);
int sqlite3_open_v2(const char *file, void **db, int flags, const char *vfs);
int sqlite3_close_v2(void *db);
int sqlite3_exec(void *db, const char *sql, void *cb, void *arg, char **err);
int sqlite3_finalize(void *stmt);
int sqlite3_step(void *stmt);
int sqlite3_column_int(void *stmt, int i);
int sqlite3_reset(void *stmt);
int sqlite3_changes(void *db);
int sqlite3_backup_finish(void *backup);
int sqlite3_blob_close(void *blob);
u64 sqlite3_msize(void *p);
const char *sqlite3_column_text(void *stmt, int i);
int sqlite3_bind_text(void *stmt, int i, const char *text, int n, void *destructor);
char *sqlite3_mprintf(const char *fmt, ...);
char *sqlite3_vmprintf(const char *fmt, va_list ap);
void sqlite3_free(void *p);
int sqlite3_config(int op, ...);
int sqlite3_db_config(void *db, int op, ...);
int sqlite3_create_function(void *db, const char *name, int nArg, int eTextRep, void *pApp,
                            void *xFunc, void *xStep, void *xFinal);
int sqlite3_table_column_metadata(void *db, const char *dbName, const char *table, const char *column,
                                  const char **dataType, const char **collSeq, int *notNull, int *primaryKey,
                                  int *autoInc);

static int u8len(const void *p) { return p ? (int)strlen((const char *)p) : 0; }

static int u16len(const void *p)
{
    int n = 0;
    if (p) while (((const unsigned short *)p)[n]) n++;
    return n * 2;
}

/* ---- The *_interop calls: a text pointer comes back with its length in bytes. ---- */

#define NAME8(si, fn) \
    const void *fn(void *stmt, int i); \
    const void *si(void *stmt, int i, int *len) { const void *p = fn(stmt, i); *len = u8len(p); return p; }
#define NAME16(si, fn) \
    const void *fn(void *stmt, int i); \
    const void *si(void *stmt, int i, int *len) { const void *p = fn(stmt, i); *len = u16len(p); return p; }

NAME8(SI7da3b9691a73b4a2, sqlite3_column_database_name)
NAME16(SIeea5cda6d9846aa5, sqlite3_column_database_name16)
NAME8(SI8dd2c969f2a6a31e, sqlite3_column_decltype)
NAME16(SI9ea49276dcf9849f, sqlite3_column_decltype16)
NAME8(SI64119fb980b7e962, sqlite3_column_name)
NAME16(SIc5d5610a73781fac, sqlite3_column_name16)
NAME8(SIdeb28053ce71d5b4, sqlite3_column_origin_name)
NAME16(SI57335d3e329eea8d, sqlite3_column_origin_name16)
NAME8(SI0fe7fecb92f1b44b, sqlite3_column_table_name)
NAME16(SI72b05b1ad5f34d61, sqlite3_column_table_name16)

/* sqlite3_bind_parameter_name_interop */
const void *SIa9b758d3ae2e9aea(void *stmt, int i, int *len)
{
    const char *p = sqlite3_bind_parameter_name(stmt, i);
    *len = u8len(p);
    return p;
}

/* sqlite3_column_text_interop, sqlite3_column_text16_interop */
const void *sqlite3_column_text16(void *stmt, int i);
int sqlite3_column_bytes(void *stmt, int i);
int sqlite3_column_bytes16(void *stmt, int i);
const void *SIe2cb515ade8c0235(void *stmt, int i, int *len)
{
    const void *p = sqlite3_column_text(stmt, i);
    *len = sqlite3_column_bytes(stmt, i);
    return p;
}
const void *SIb84ee16d149e7562(void *stmt, int i, int *len)
{
    const void *p = sqlite3_column_text16(stmt, i);
    *len = sqlite3_column_bytes16(stmt, i);
    return p;
}

/* sqlite3_value_text_interop, sqlite3_value_text16_interop */
int sqlite3_value_bytes(void *v);
int sqlite3_value_bytes16(void *v);
const void *SI013768ea228eaf06(void *v, int *len)
{
    const void *p = sqlite3_value_text(v);
    *len = sqlite3_value_bytes(v);
    return p;
}
const void *SIa8e1a742a358dc07(void *v, int *len)
{
    const void *p = sqlite3_value_text16(v);
    *len = sqlite3_value_bytes16(v);
    return p;
}

/* sqlite3_errmsg_interop */
const void *SI9bf461db9bf83c22(void *db, int *len)
{
    const char *p = sqlite3_errmsg(db);
    *len = u8len(p);
    return p;
}

/* sqlite3_prepare_interop: the statement, and the SQL left after it with its length. */
int SIdca7c218fe9393fb(void *db, const char *sql, int nBytes, void **stmt, const char **remain, int *nRemain)
{
    int rc;
    *stmt = 0;
    *remain = 0;
    rc = sqlite3_prepare_v2(db, sql, nBytes, stmt, remain);
    *nRemain = *remain ? nBytes - (int)(*remain - sql) : 0;
    return rc;
}

/* sqlite3_table_column_metadata_interop */
int SIc8c63d94dd03040b(void *db, const char *dbName, const char *table, const char *column,
                       const char **dataType, const char **collSeq, int *notNull, int *primaryKey,
                       int *autoInc, int *dtLen, int *csLen)
{
    int rc = sqlite3_table_column_metadata(db, dbName, table, column, dataType, collSeq, notNull, primaryKey, autoInc);
    *dtLen = rc == SQLITE_OK ? u8len(*dataType) : 0;
    *csLen = rc == SQLITE_OK ? u8len(*collSeq) : 0;
    return rc;
}

/* sqlite3_malloc_size_interop */
int SI24f5c83eaddd65e8(void *p) { return (int)sqlite3_msize(p); }

/* interop_libversion, interop_sourceid, interop_compileoption_used, interop_compileoption_get:
   the interop layer's own version; it is built with no options of its own. */
const char *SI075258fe7332f5c9(void) { return "1.0.115.5"; }
const char *SIab3ed5feb3c43f0c(void) { return "SQLite.Interop stand-in (stubs/SQLite.Interop/interop.c) over the system libsqlite3"; }
int SIada7f27769d7f95b(const char *name) { (void)name; return 0; }
const char *SIc2d8715ee8c9e908(int n) { (void)n; return 0; }

/* sqlite3_close_interop: statements the managed side has not finalized yet keep the database
   until they are (close_v2), as handles are released by the garbage collector. */
int SIa1d7e21a548b910c(void *db) { return sqlite3_close_v2(db); }

/* sqlite3_create_function_interop: needCollSeq asks for the collation sequence of the call,
   which sqlite3_context_collseq_interop cannot give; the function is created without it. */
int SIb391996b7b633820(void *db, const char *name, int nArg, int eTextRep, void *pApp,
                       void *xFunc, void *xStep, void *xFinal, int needCollSeq)
{
    (void)needCollSeq;
    return sqlite3_create_function(db, name, nArg, eTextRep, pApp, xFunc, xStep, xFinal);
}

/* sqlite3_finalize_interop, sqlite3_backup_finish_interop, sqlite3_blob_close_interop,
   sqlite3_reset_interop, sqlite3_changes_interop */
int SIdbbe1b52f304f379(void *stmt) { return sqlite3_finalize(stmt); }
int SI7cd7250399b1ea60(void *backup) { return sqlite3_backup_finish(backup); }
int SIf8090240c1414098(void *blob) { return sqlite3_blob_close(blob); }
int SI7a4943591207dd14(void *stmt) { return sqlite3_reset(stmt); }
int SI6e6c544c028b2de9(void *db) { return sqlite3_changes(db); }

/* ---- Extension functions that the SQL written by the EF6 provider calls and the system
   library lacks: last_rows_affected (after an INSERT, UPDATE or DELETE) and CHARINDEX
   (StartsWith, EndsWith, Contains, IndexOf). ---- */

#define SQLITE_NULL 5
int sqlite3_value_type(void *v);
int sqlite3_value_int(void *v);
void sqlite3_result_null(void *ctx);
void sqlite3_result_int(void *ctx, int v);

static const unsigned char *next_char(const unsigned char *p)
{
    if (*p) p++;
    while ((*p & 0xC0) == 0x80) p++;
    return p;
}

/* charindex(find, text [, start]): 1-based position of find in text, counted in UTF-8
   characters from start, 0 if absent. */
static void fn_charindex(void *ctx, int argc, void **argv)
{
    const unsigned char *find, *p;
    int i, start = 1, pos = 1;
    size_t n;
    for (i = 0; i < argc; i++)
        if (sqlite3_value_type(argv[i]) == SQLITE_NULL) { sqlite3_result_null(ctx); return; }
    find = sqlite3_value_text(argv[0]);
    p = sqlite3_value_text(argv[1]);
    n = strlen((const char *)find);
    if (argc == 3 && (start = sqlite3_value_int(argv[2])) < 1) start = 1;
    for (; *p && pos < start; pos++) p = next_char(p);
    for (; n > 0 && *p; pos++, p = next_char(p))
        if (strncmp((const char *)p, (const char *)find, n) == 0) { sqlite3_result_int(ctx, pos); return; }
    sqlite3_result_int(ctx, 0);
}

/* last_rows_affected(): the rows changed by the last INSERT, UPDATE or DELETE. */
void *sqlite3_context_db_handle(void *ctx);
static void fn_last_rows_affected(void *ctx, int argc, void **argv)
{
    (void)argc;
    (void)argv;
    sqlite3_result_int(ctx, sqlite3_changes(sqlite3_context_db_handle(ctx)));
}

static void register_functions(void *db)
{
    int flags = 1 /* SQLITE_UTF8 */ | 0x800 /* SQLITE_DETERMINISTIC */;
    sqlite3_create_function(db, "last_rows_affected", 0, 1 /* SQLITE_UTF8 */, 0, (void *)fn_last_rows_affected, 0, 0);
    sqlite3_create_function(db, "charindex", 2, flags, 0, (void *)fn_charindex, 0, 0);
    sqlite3_create_function(db, "charindex", 3, flags, 0, (void *)fn_charindex, 0, 0);
}

/* sqlite3_open_interop, sqlite3_open16_interop: the file name comes as UTF-8 in both; open16
   makes a new database UTF-16. extFuncs bit 1 asks for the extension functions above (the
   interop's others, unused here, are not provided); bit 2 (NoCoreFunctions) concerns
   functions of the interop's own build, of which there are none here. */
static int open_db(const char *file, const char *vfs, int flags, int extFuncs, void **db)
{
    int rc = sqlite3_open_v2(file, db, flags, vfs);
    if (rc != SQLITE_OK && *db) {
        sqlite3_close_v2(*db);
        *db = 0;
    }
    if (rc == SQLITE_OK && (extFuncs & 1)) register_functions(*db);
    return rc;
}
int SIfcfad09d1b0a60ec(const char *file, const char *vfs, int flags, int extFuncs, void **db)
{
    return open_db(file, vfs, flags, extFuncs, db);
}
int SId00f524badf4f5cf(const char *file, const char *vfs, int flags, int extFuncs, void **db)
{
    int rc = open_db(file, vfs, flags, extFuncs, db);
    if (rc == SQLITE_OK) sqlite3_exec(*db, "PRAGMA encoding = 'UTF-16'", 0, 0, 0);
    return rc;
}

/* sqlite3_context_collseq_interop: the collation sequence of a function call lies in SQLite's
   internals; none is reported. */
const char *SI2b074e8cf29cb472(void *context, int *type, int *enc, int *len)
{
    (void)context;
    *type = 0;
    *enc = 0;
    *len = 0;
    return 0;
}

/* sqlite3_context_collcompare_interop: with no collation sequence reachable, compares as
   BINARY, SQLite's default collation. */
int SIc0bb4eab77f5a999(void *context, const void *p1, int p1len, const void *p2, int p2len)
{
    int n = p1len < p2len ? p1len : p2len;
    int c = n > 0 ? memcmp(p1, p2, (size_t)n) : 0;
    (void)context;
    return c != 0 ? c : p1len - p2len;
}

/* sqlite3_cursor_rowid_interop, sqlite3_table_cursor_interop: VDBE cursors lie in SQLite's
   internals. */
int SI050169b0f137dcac(void *stmt, int cursor, i64 *rowid)
{
    (void)stmt;
    (void)cursor;
    *rowid = 0;
    return SQLITE_ERROR;
}
int SI349980d776ee39ac(void *stmt, int db, int tableRootPage)
{
    (void)stmt;
    (void)db;
    (void)tableRootPage;
    return -1;
}

/* sqlite3_index_column_info_interop: sort order and collation of a column of an index, from
   the index_xinfo and index_list pragmas. onError in SQLite's own conflict codes: OE_None (0)
   for an index that is not unique, OE_Abort (2) for CREATE UNIQUE INDEX, OE_Default (11) for a
   UNIQUE or PRIMARY KEY constraint (an ON CONFLICT clause of its own is not reachable). */
static _Thread_local char *index_collation;

int SI77ffe3fede90bfbb(void *db, const char *catalog, const char *indexName, const char *columnName,
                       int *sortOrder, int *onError, const char **collation, int *collLen)
{
    static const char *sql =
        "SELECT x.desc, x.coll, l.\"unique\", l.origin FROM pragma_table_list AS t, "
        "pragma_index_list(t.name, ?1) AS l, pragma_index_xinfo(?2, ?1) AS x "
        "WHERE t.schema = ?1 AND l.name = ?2 AND x.name = ?3 AND x.key";
    void *stmt = 0;
    int rc = sqlite3_prepare_v2(db, sql, -1, &stmt, 0);
    *sortOrder = 0;
    *onError = 0;
    *collation = 0;
    *collLen = 0;
    if (rc != SQLITE_OK) return rc;
    sqlite3_bind_text(stmt, 1, catalog ? catalog : "main", -1, (void *)-1);
    sqlite3_bind_text(stmt, 2, indexName, -1, (void *)-1);
    sqlite3_bind_text(stmt, 3, columnName, -1, (void *)-1);
    rc = sqlite3_step(stmt);
    if (rc == SQLITE_ROW) {
        sqlite3_free(index_collation);
        index_collation = sqlite3_mprintf("%s", sqlite3_column_text(stmt, 1));
        *sortOrder = sqlite3_column_int(stmt, 0);
        *onError = !sqlite3_column_int(stmt, 2) ? 0 : strcmp(sqlite3_column_text(stmt, 3), "c") == 0 ? 2 : 11;
        *collation = index_collation;
        *collLen = u8len(index_collation);
        rc = SQLITE_OK;
    } else if (rc == 101 /* SQLITE_DONE: no such index column */) {
        rc = SQLITE_ERROR;
    }
    sqlite3_finalize(stmt);
    return rc;
}

/* ---- The standard calls, passed on. ---- */

FWD(SI32b0162a49ae8729, const char *, sqlite3_libversion, (void), ())
FWD(SI00b5de0dbe05adc8, int, sqlite3_libversion_number, (void), ())
FWD(SI609efcf96ea8408a, const char *, sqlite3_sourceid, (void), ())
FWD(SIa26b8e5116b7d93b, int, sqlite3_compileoption_used, (const char *name), (name))
FWD(SIc3b0ae4f7a27b7a8, const char *, sqlite3_compileoption_get, (int n), (n))
FWD(SI768767362ea03a94, int, sqlite3_enable_shared_cache, (int on), (on))
FWD(SI87a11c29fe1dc17b, int, sqlite3_enable_load_extension, (void *db, int on), (db, on))
FWD(SIdc2e4e1ccfa9a043, int, sqlite3_load_extension, (void *db, const char *file, const char *proc, char **err), (db, file, proc, err))
FWD(SI70e4ec628dd7e188, int, sqlite3_overload_function, (void *db, const char *name, int nArg), (db, name, nArg))
FWD(SIf8a71e249d9c661f, void *, sqlite3_malloc, (int n), (n))
FWD(SI6e539204336d5b4b, void *, sqlite3_malloc64, (u64 n), (n))
FWD(SI19b2677a019ab7ab, void *, sqlite3_realloc, (void *p, int n), (p, n))
FWD(SI4bf5a93645714882, void *, sqlite3_realloc64, (void *p, u64 n), (p, n))
u64 SI8a3a9f59ab5f24ee(void *p) { return sqlite3_msize(p); }
void SIfc350ae509dc2b53(void *p) { sqlite3_free(p); }
FWDV(SI3723ba2973e3b57b, sqlite3_interrupt, (void *db), (db))
FWD(SI3f596ca698b243fc, i64, sqlite3_last_insert_rowid, (void *db), (db))
int SIf216ef3874529d42(void *db) { return sqlite3_changes(db); }
FWD(SIc001296960f3e921, i64, sqlite3_memory_used, (void), ())
FWD(SI919f742193b92a4b, i64, sqlite3_memory_highwater, (int reset), (reset))
FWD(SIa62692883d0c456a, int, sqlite3_shutdown, (void), ())
FWD(SI8e33e5864c547f3f, int, sqlite3_busy_timeout, (void *db, int ms), (db, ms))
FWD(SIa3401e98cbad673e, int, sqlite3_clear_bindings, (void *stmt), (stmt))
FWD(SId6deafdcc0c75049, int, sqlite3_bind_blob, (void *stmt, int i, const void *p, int n, void *d), (stmt, i, p, n, d))
FWD(SI5b7374ef2d63d8eb, int, sqlite3_bind_double, (void *stmt, int i, double v), (stmt, i, v))
FWD(SIde347320a2d725fa, int, sqlite3_bind_int, (void *stmt, int i, int v), (stmt, i, v))
FWD(SI46481015c7f49c68, int, sqlite3_bind_int64, (void *stmt, int i, i64 v), (stmt, i, v))
FWD(SIa618e7f1e95b5c32, int, sqlite3_bind_null, (void *stmt, int i), (stmt, i))
int SI2bc16556d60ccfcd(void *stmt, int i, const char *p, int n, void *d) { return sqlite3_bind_text(stmt, i, p, n, d); }
FWD(SI462a496f3247faf2, int, sqlite3_bind_text16, (void *stmt, int i, const void *p, int n, void *d), (stmt, i, p, n, d))
FWD(SI31a566678d8c54ab, int, sqlite3_bind_parameter_count, (void *stmt), (stmt))
FWD(SIb3f045f05d2d1b0e, int, sqlite3_bind_parameter_index, (void *stmt, const char *name), (stmt, name))
FWD(SIf8ee6276be88ce12, int, sqlite3_column_count, (void *stmt), (stmt))
FWD(SI9c6d7cd7b7d38055, int, sqlite3_step, (void *stmt), (stmt))
FWD(SIb4089165600bb7f5, int, sqlite3_stmt_readonly, (void *stmt), (stmt))
FWD(SIa3f7b31190ce0815, double, sqlite3_column_double, (void *stmt, int i), (stmt, i))
FWD(SIbff6307869d58daf, int, sqlite3_column_int, (void *stmt, int i), (stmt, i))
FWD(SIf8364af380546f2d, i64, sqlite3_column_int64, (void *stmt, int i), (stmt, i))
FWD(SIbc9b0b73a965892b, const void *, sqlite3_column_blob, (void *stmt, int i), (stmt, i))
int SId99ac2a61d035e11(void *stmt, int i) { return sqlite3_column_bytes(stmt, i); }
int SI989b754accd7cddf(void *stmt, int i) { return sqlite3_column_bytes16(stmt, i); }
FWD(SI4983499b64278231, int, sqlite3_column_type, (void *stmt, int i), (stmt, i))
FWD(SIf86df75514f4442f, int, sqlite3_create_collation, (void *db, const char *name, int enc, void *arg, void *cmp), (db, name, enc, arg, cmp))
FWD(SI12a7c0808f3f99f2, int, sqlite3_aggregate_count, (void *ctx), (ctx))
FWD(SI4abff63f9a080046, const void *, sqlite3_value_blob, (void *v), (v))
int SIea8388f7613ed158(void *v) { return sqlite3_value_bytes(v); }
int SIe7632ce587b97772(void *v) { return sqlite3_value_bytes16(v); }
FWD(SI863e1ae0679961f5, double, sqlite3_value_double, (void *v), (v))
FWD(SIf356c1132676af25, int, sqlite3_value_int, (void *v), (v))
FWD(SIe57aa77c8884d3f9, i64, sqlite3_value_int64, (void *v), (v))
FWD(SIa0f9dd1158cbfb0c, int, sqlite3_value_type, (void *v), (v))
FWDV(SIfca3960780d005fa, sqlite3_result_blob, (void *ctx, const void *p, int n, void *d), (ctx, p, n, d))
FWDV(SI24bb313f312e2857, sqlite3_result_double, (void *ctx, double v), (ctx, v))
FWDV(SIca6f27da046939cc, sqlite3_result_error, (void *ctx, const char *msg, int n), (ctx, msg, n))
FWDV(SI633e1c91fb9a8aa1, sqlite3_result_error_code, (void *ctx, int code), (ctx, code))
FWDV(SI69d8a1d378771295, sqlite3_result_error_toobig, (void *ctx), (ctx))
FWDV(SI943321d364f02e5d, sqlite3_result_error_nomem, (void *ctx), (ctx))
FWDV(SI23e7cf9c8e559e93, sqlite3_result_value, (void *ctx, void *v), (ctx, v))
FWDV(SI4987aea8bdedf163, sqlite3_result_zeroblob, (void *ctx, int n), (ctx, n))
FWDV(SIcd6b4ac0aeff7202, sqlite3_result_int, (void *ctx, int v), (ctx, v))
FWDV(SI1527d54f96ad891e, sqlite3_result_int64, (void *ctx, i64 v), (ctx, v))
FWDV(SI21d24eac30bb9014, sqlite3_result_null, (void *ctx), (ctx))
FWDV(SI9196a02c851acbfb, sqlite3_result_text, (void *ctx, const char *p, int n, void *d), (ctx, p, n, d))
FWD(SI79f6c64948ab63d2, void *, sqlite3_aggregate_context, (void *ctx, int n), (ctx, n))
FWDV(SI36e67160052f7f69, sqlite3_result_error16, (void *ctx, const void *msg, int n), (ctx, msg, n))
FWDV(SIc38599462746964c, sqlite3_result_text16, (void *ctx, const void *p, int n, void *d), (ctx, p, n, d))
FWD(SI4ceb9ee614df7639, int, sqlite3_busy_handler, (void *db, void *cb, void *arg), (db, cb, arg))
FWDV(SI0a8f1a0337a9feb7, sqlite3_progress_handler, (void *db, int n, void *cb, void *arg), (db, n, cb, arg))
FWD(SI2c7820fd77bf7594, int, sqlite3_set_authorizer, (void *db, void *cb, void *arg), (db, cb, arg))
FWD(SI546abd8b90c0f48d, void *, sqlite3_update_hook, (void *db, void *cb, void *arg), (db, cb, arg))
FWD(SIfd52d1389825aac4, void *, sqlite3_commit_hook, (void *db, void *cb, void *arg), (db, cb, arg))
FWD(SIea4313bfab0cfe57, void *, sqlite3_rollback_hook, (void *db, void *cb, void *arg), (db, cb, arg))
FWD(SI824276b89178ecbe, void *, sqlite3_trace, (void *db, void *cb, void *arg), (db, cb, arg))
FWD(SI3f8b1cdb4dc92eff, int, sqlite3_trace_v2, (void *db, unsigned mask, void *cb, void *arg), (db, mask, cb, arg))
FWD(SI0e7c9abcb195c68c, int, sqlite3_limit, (void *db, int id, int v), (db, id, v))
FWD(SI066df4a47deb7b95, int, sqlite3_db_status, (void *db, int op, int *cur, int *hi, int reset), (db, op, cur, hi, reset))
FWD(SI7f41c842e0d89557, void *, sqlite3_db_handle, (void *stmt), (stmt))
FWD(SIe68a75d48671c8a5, int, sqlite3_db_release_memory, (void *db), (db))
FWD(SI61a330d2e855b61b, const char *, sqlite3_db_filename, (void *db, const char *name), (db, name))
FWD(SI989b06a5a9b937fe, int, sqlite3_db_readonly, (void *db, const char *name), (db, name))
FWD(SIae9562605f0b7c06, void *, sqlite3_next_stmt, (void *db, void *stmt), (db, stmt))
int SIdba35b6dcb77d463(void *db, const char *sql, void *cb, void *arg, char **err) { return sqlite3_exec(db, sql, cb, arg, err); }
FWD(SI6d14611bb8b2c8bc, int, sqlite3_release_memory, (int n), (n))
FWD(SI3d45b939740dff51, int, sqlite3_get_autocommit, (void *db), (db))
FWD(SI07646c0ac405baf1, int, sqlite3_extended_result_codes, (void *db, int on), (db, on))
FWD(SI45d842f2d2322061, int, sqlite3_errcode, (void *db), (db))
FWD(SI03ee1370ff2172fd, int, sqlite3_extended_errcode, (void *db), (db))
FWD(SIdfd4d81e1791b463, const char *, sqlite3_errstr, (int rc), (rc))
void sqlite3_log(int code, const char *fmt, ...);
void SI950480ab972e108d(int code, const char *msg) { sqlite3_log(code, "%s", msg); }
FWD(SIb6d52d8cb2f1045a, int, sqlite3_file_control, (void *db, const char *name, int op, void *arg), (db, name, op, arg))
FWD(SI83d1cf4976f57337, void *, sqlite3_backup_init, (void *dest, const char *destName, void *src, const char *srcName), (dest, destName, src, srcName))
FWD(SI8d676d5954c732bc, int, sqlite3_backup_step, (void *backup, int pages), (backup, pages))
FWD(SIa2a6050a8dbd3b7a, int, sqlite3_backup_remaining, (void *backup), (backup))
FWD(SI9cb7692f61998485, int, sqlite3_backup_pagecount, (void *backup), (backup))
int SI00f2097672333949(void *blob) { return sqlite3_blob_close(blob); }
FWD(SIc28b5d2d1f102994, int, sqlite3_blob_bytes, (void *blob), (blob))
FWD(SI327cfc7a6b1fd1fb, int, sqlite3_blob_open, (void *db, const char *dbName, const char *table, const char *column, i64 row, int flags, void **blob), (db, dbName, table, column, row, flags, blob))
FWD(SIe25e8f29ef2a78eb, int, sqlite3_blob_read, (void *blob, void *p, int n, int offset), (blob, p, n, offset))
FWD(SI1ae480d1861ed022, int, sqlite3_blob_reopen, (void *blob, i64 row), (blob, row))
FWD(SI674c3bc07fc17979, int, sqlite3_blob_write, (void *blob, const void *p, int n, int offset), (blob, p, n, offset))
FWD(SIfdb97bb7d9d0d622, int, sqlite3_declare_vtab, (void *db, const char *sql), (db, sql))

/* sqlite3_mprintf (called with its arguments after the format) */
void *SI1c7a7970970b9619(const char *fmt, ...)
{
    va_list ap;
    char *s;
    va_start(ap, fmt);
    s = sqlite3_vmprintf(fmt, ap);
    va_end(ap);
    return s;
}

/* sqlite3_config_none, _int, _log: one entry, as sqlite3_config takes its arguments after the op. */
int SIa069da76968b7553(int op, ...)
{
    va_list ap;
    int rc;
    va_start(ap, op);
    if (op == 16 /* SQLITE_CONFIG_LOG */) {
        void *cb = va_arg(ap, void *);
        rc = sqlite3_config(op, cb, va_arg(ap, void *));
    } else if (op >= 1 && op <= 3 /* SINGLETHREAD, MULTITHREAD, SERIALIZED */) {
        rc = sqlite3_config(op);
    } else {
        rc = sqlite3_config(op, va_arg(ap, int));
    }
    va_end(ap);
    return rc;
}

/* sqlite3_db_config_charptr, _int_refint, _intptr_two_ints: one entry, as sqlite3_db_config. */
int SIf4199c70bfb81a15(void *db, int op, ...)
{
    va_list ap;
    int rc;
    va_start(ap, op);
    if (op == 1000 /* SQLITE_DBCONFIG_MAINDBNAME */) {
        rc = sqlite3_db_config(db, op, va_arg(ap, const char *));
    } else if (op == 1001 /* SQLITE_DBCONFIG_LOOKASIDE */) {
        void *buf = va_arg(ap, void *);
        int size = va_arg(ap, int);
        rc = sqlite3_db_config(db, op, buf, size, va_arg(ap, int));
    } else {
        int v = va_arg(ap, int);
        rc = sqlite3_db_config(db, op, v, va_arg(ap, int *));
    }
    va_end(ap);
    return rc;
}

/* sqlite3_key, sqlite3_rekey: the system library has no encryption; an empty key (no
   encryption) is all it can take. */
int SIcbf931747ce28d75(void *db, const void *key, int keylen) { (void)db; (void)key; return keylen == 0 ? SQLITE_OK : SQLITE_ERROR; }
int SI36ddf861177da59c(void *db, const void *key, int keylen) { (void)db; (void)key; return keylen == 0 ? SQLITE_OK : SQLITE_ERROR; }

/* sqlite3_create_disposable_module, sqlite3_dispose_module: virtual-table modules written in
   .NET (SQLiteModule) are not available: no module is made. */
void *SI252aeb4a9d3dc2ff(void *db, const char *name, void *module, void *clientData, void *xDestroy)
{
    (void)db; (void)name; (void)module; (void)clientData; (void)xDestroy;
    return 0;
}
void SIb739af05c351a5b0(void *disposable) { (void)disposable; }

/* The session extension. */
FWD(SI7164645d0504ae24, i64, sqlite3session_memory_used, (void *s), (s))
FWD(SIf499bb5c421377e7, int, sqlite3session_create, (void *db, const char *name, void **s), (db, name, s))
FWDV(SI6901b186cfd089f2, sqlite3session_delete, (void *s), (s))
FWD(SIef12447577961bdf, int, sqlite3session_enable, (void *s, int on), (s, on))
FWD(SI3efc17e9bbe52434, int, sqlite3session_indirect, (void *s, int on), (s, on))
FWD(SI72621cc08869a205, int, sqlite3session_attach, (void *s, const char *table), (s, table))
FWDV(SI94d8f51c6c1db577, sqlite3session_table_filter, (void *s, void *filter, void *ctx), (s, filter, ctx))
FWD(SIe6405dfd7b63ead9, int, sqlite3session_changeset, (void *s, int *n, void **p), (s, n, p))
FWD(SIecd4a7ef4a5968a1, int, sqlite3session_diff, (void *s, const char *fromDb, const char *table, char **err), (s, fromDb, table, err))
FWD(SIb4e97c410be9a2cf, int, sqlite3session_patchset, (void *s, int *n, void **p), (s, n, p))
FWD(SI75fe921d50a95fe0, int, sqlite3session_isempty, (void *s), (s))
FWD(SI1bc1bc471c8cd143, int, sqlite3changeset_start, (void **it, int n, void *p), (it, n, p))
FWD(SI8162bd921f89d839, int, sqlite3changeset_start_v2, (void **it, int n, void *p, int flags), (it, n, p, flags))
FWD(SI783104ea11038afc, int, sqlite3changeset_next, (void *it), (it))
FWD(SI588da80b6a264802, int, sqlite3changeset_op, (void *it, const char **table, int *nCol, int *op, int *indirect), (it, table, nCol, op, indirect))
FWD(SI9517b76a4f0b657e, int, sqlite3changeset_pk, (void *it, unsigned char **pk, int *nCol), (it, pk, nCol))
FWD(SIf21356bf3fa1a8ef, int, sqlite3changeset_old, (void *it, int i, void **v), (it, i, v))
FWD(SI52058dea2268cd04, int, sqlite3changeset_new, (void *it, int i, void **v), (it, i, v))
FWD(SI568a7d0a1f4d0ff4, int, sqlite3changeset_conflict, (void *it, int i, void **v), (it, i, v))
FWD(SI5b2b3e8bff031a75, int, sqlite3changeset_fk_conflicts, (void *it, int *n), (it, n))
FWD(SIf71b64d343ddea8b, int, sqlite3changeset_finalize, (void *it), (it))
FWD(SI6cfa851319f410c1, int, sqlite3changeset_invert, (int nIn, const void *in, int *nOut, void **out), (nIn, in, nOut, out))
FWD(SI9662fa92cee70cf1, int, sqlite3changeset_concat, (int nA, void *a, int nB, void *b, int *nOut, void **out), (nA, a, nB, b, nOut, out))
FWD(SI5c7fb49466251e7d, int, sqlite3changegroup_new, (void **g), (g))
FWD(SI979d7afd84d6f0ca, int, sqlite3changegroup_add, (void *g, int n, void *p), (g, n, p))
FWD(SIc26100c97b176329, int, sqlite3changegroup_output, (void *g, int *n, void **p), (g, n, p))
FWDV(SI12409cae6ddf2f1e, sqlite3changegroup_delete, (void *g), (g))
FWD(SIcc134e65c80c0c61, int, sqlite3changeset_apply, (void *db, int n, void *p, void *filter, void *conflict, void *ctx), (db, n, p, filter, conflict, ctx))
FWD(SIf8b1716e85b0e192, int, sqlite3changeset_apply_strm, (void *db, void *input, void *in, void *filter, void *conflict, void *ctx), (db, input, in, filter, conflict, ctx))
FWD(SIec91f505db92f298, int, sqlite3changeset_concat_strm, (void *inA, void *a, void *inB, void *b, void *output, void *out), (inA, a, inB, b, output, out))
FWD(SI3d527d6e902c8427, int, sqlite3changeset_invert_strm, (void *input, void *in, void *output, void *out), (input, in, output, out))
FWD(SI2b5f6f3d24eb7ba3, int, sqlite3changeset_start_strm, (void **it, void *input, void *in), (it, input, in))
FWD(SI2409c7e1eb500ce9, int, sqlite3changeset_start_v2_strm, (void **it, void *input, void *in, int flags), (it, input, in, flags))
FWD(SI88974d2e6bd51eff, int, sqlite3session_changeset_strm, (void *s, void *output, void *out), (s, output, out))
FWD(SIdc6920f226dceb74, int, sqlite3session_patchset_strm, (void *s, void *output, void *out), (s, output, out))
FWD(SI150953dc62f0a879, int, sqlite3changegroup_add_strm, (void *g, void *input, void *in), (g, input, in))
FWD(SI50a9b553ac0b2e2a, int, sqlite3changegroup_output_strm, (void *g, void *output, void *out), (g, output, out))
