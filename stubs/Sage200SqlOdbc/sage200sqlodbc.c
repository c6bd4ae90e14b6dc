/*
 * Stands in for the SQL Server ODBC driver ("SQL Server") through which the Sage 200 connectors read
 * a company's database; no SQL Server runs here. It is an ODBC driver that hands every call to
 * Debian's SQLite ODBC driver. On connecting, "Data Source=<company folder>" (the connection string
 * that the Sage 200 SDK stand-in gives a company) names the company whose store (company.xml, kept
 * by the Sage.ObjectStore stand-in) is read into an SQLite database beside it (company.sql.db),
 * a table per store table and a column per field, so the queries see what the store holds at that
 * moment. Dates become the text 'yyyy-MM-dd HH:mm:ss' that SQL Server compares date literals with.
 * A folder with no store is refused.
 * Built with: gcc -shared -fPIC -o libsage200sqlodbc.so sage200sqlodbc.c -ldl -l:libsqlite3.so.0
 */
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* The functions of Debian's libsqlite3.so.0 that build the database (declared here, so no headers are needed). */
typedef struct sqlite3 sqlite3;
typedef struct sqlite3_stmt sqlite3_stmt;
#define SQLITE_OK 0
#define SQLITE_TRANSIENT ((void (*)(void *))-1)
int sqlite3_open(const char *, sqlite3 **);
int sqlite3_close(sqlite3 *);
int sqlite3_exec(sqlite3 *, const char *, int (*)(void *, int, char **, char **), void *, char **);
int sqlite3_prepare_v2(sqlite3 *, const char *, int, sqlite3_stmt **, const char **);
int sqlite3_bind_int(sqlite3_stmt *, int, int);
int sqlite3_bind_int64(sqlite3_stmt *, int, long long);
int sqlite3_bind_double(sqlite3_stmt *, int, double);
int sqlite3_bind_text(sqlite3_stmt *, int, const char *, int, void (*)(void *));
int sqlite3_step(sqlite3_stmt *);
int sqlite3_finalize(sqlite3_stmt *);

#ifndef REAL_DRIVER
#define REAL_DRIVER "libsqlite3odbc.so"
#endif

typedef intptr_t A;
typedef A (*fn)(A, A, A, A, A, A, A, A, A, A, A, A);

static void *real_function(const char *name)
{
    static void *real;
    if (!real)
    {
        real = dlopen(REAL_DRIVER, RTLD_NOW | RTLD_LOCAL);
        if (!real)
        {
            fprintf(stderr, "sage200sqlodbc: %s\n", dlerror());
            return NULL;
        }
    }
    return dlsym(real, name);
}

/* Every ODBC function the SQLite driver has is handed on unchanged (integer and pointer arguments only). */
#define FORWARD(name) \
    A name(A a, A b, A c, A d, A e, A f, A g, A h, A i, A j, A k, A l) \
    { \
        static fn p; \
        if (!p) p = (fn)real_function(#name); \
        return p ? p(a, b, c, d, e, f, g, h, i, j, k, l) : -1; \
    }

FORWARD(SQLAllocConnect) FORWARD(SQLAllocEnv) FORWARD(SQLAllocHandle) FORWARD(SQLAllocStmt) FORWARD(SQLBindCol)
FORWARD(SQLBindParam) FORWARD(SQLBindParameter) FORWARD(SQLBrowseConnect) FORWARD(SQLBulkOperations) FORWARD(SQLCancel)
FORWARD(SQLCloseCursor) FORWARD(SQLColumnPrivileges) FORWARD(SQLColumns)
FORWARD(SQLConnect) FORWARD(SQLCopyDesc) FORWARD(SQLDataSources) FORWARD(SQLColAttribute) FORWARD(SQLColAttributes) FORWARD(SQLDescribeCol) FORWARD(SQLDescribeParam)
FORWARD(SQLDisconnect) FORWARD(SQLDrivers) FORWARD(SQLEndTran) FORWARD(SQLError) FORWARD(SQLExecDirect) FORWARD(SQLExecute)
FORWARD(SQLExtendedFetch) FORWARD(SQLFetch) FORWARD(SQLFetchScroll) FORWARD(SQLForeignKeys) FORWARD(SQLFreeConnect)
FORWARD(SQLFreeEnv) FORWARD(SQLFreeHandle) FORWARD(SQLFreeStmt) FORWARD(SQLGetConnectAttr) FORWARD(SQLGetConnectOption)
FORWARD(SQLGetCursorName) FORWARD(SQLGetData) FORWARD(SQLGetDescField) FORWARD(SQLGetDescRec) FORWARD(SQLGetDiagField)
FORWARD(SQLGetDiagRec) FORWARD(SQLGetEnvAttr) FORWARD(SQLGetFunctions) FORWARD(SQLGetInfo) FORWARD(SQLGetStmtAttr)
FORWARD(SQLGetStmtOption) FORWARD(SQLGetTypeInfo) FORWARD(SQLMoreResults) FORWARD(SQLNativeSql) FORWARD(SQLNumParams)
FORWARD(SQLNumResultCols) FORWARD(SQLParamData) FORWARD(SQLParamOptions) FORWARD(SQLPrepare) FORWARD(SQLPrimaryKeys)
FORWARD(SQLProcedureColumns) FORWARD(SQLProcedures) FORWARD(SQLPutData) FORWARD(SQLRowCount) FORWARD(SQLSetConnectAttr)
FORWARD(SQLSetConnectOption) FORWARD(SQLSetCursorName) FORWARD(SQLSetDescField) FORWARD(SQLSetDescRec) FORWARD(SQLSetEnvAttr)
FORWARD(SQLSetParam) FORWARD(SQLSetPos) FORWARD(SQLSetScrollOptions) FORWARD(SQLSetStmtAttr) FORWARD(SQLSetStmtOption)
FORWARD(SQLSpecialColumns) FORWARD(SQLStatistics) FORWARD(SQLTablePrivileges) FORWARD(SQLTables) FORWARD(SQLTransact)

/* The value of a KEY= attribute of a connection string, or NULL. */
static char *attribute(const char *s, const char *key)
{
    size_t n = strlen(key);
    for (const char *k = s; k && *k; )
    {
        while (*k == ' ') k++;
        if (strncasecmp(k, key, n) == 0 && k[n] == '=')
        {
            const char *v = k + n + 1, *e = strchr(v, ';');
            size_t len = e ? (size_t)(e - v) : strlen(v);
            char *out = malloc(len + 1);
            memcpy(out, v, len);
            out[len] = 0;
            return out;
        }
        k = strchr(k, ';');
        if (k) k++;
    }
    return NULL;
}


/* The text between two markers from p on (unescaped), or NULL; *next is set past the end marker. */
static char *between(const char *p, const char *open, const char *close, const char **next)
{
    const char *s = strstr(p, open);
    if (!s) return NULL;
    s += strlen(open);
    const char *e = strstr(s, close);
    if (!e) return NULL;
    char *out = malloc(e - s + 1), *o = out;
    for (const char *c = s; c < e; c++)
    {
        static const char *entities[][2] = { { "&amp;", "&" }, { "&lt;", "<" }, { "&gt;", ">" }, { "&quot;", "\"" }, { "&apos;", "'" } };
        int done = 0;
        for (int i = 0; i < 5 && !done; i++)
            if (strncmp(c, entities[i][0], strlen(entities[i][0])) == 0) { *o++ = entities[i][1][0]; c += strlen(entities[i][0]) - 1; done = 1; }
        if (!done) *o++ = *c;
    }
    *o = 0;
    if (next) *next = e + strlen(close);
    return out;
}

/* The end of the element that starts at p ("<row>" ... "</row>", or "<row />"). */
static const char *element_end(const char *p, const char *name)
{
    const char *gt = strchr(p, '>');
    if (gt && gt[-1] == '/') return gt + 1;
    char close[64];
    snprintf(close, sizeof close, "</%s>", name);
    const char *e = strstr(p, close);
    return e ? e + strlen(close) : p + strlen(p);
}

/* Runs over the fields of one row; with add, adds each to the insert statement, else declares its column. */
static void fields(sqlite3 *db, const char *table, const char *row, const char *end, int add)
{
    char sql[1 << 16], names[1 << 15] = "", marks[1 << 14] = "";
    char *values[1024], *types[1024];
    int n = 0;
    for (const char *p = strstr(row, "<f "); p && p < end && n < 1024; p = strstr(p, "<f "))
    {
        const char *next;
        char *name = between(p, "n=\"", "\"", &next), *type = between(next, "t=\"", "\"", &next);
        char *value = between(next, ">", "</f>", &next);
        p = next;
        const char *declared = strcmp(type, "int") == 0 || strcmp(type, "bool") == 0 ? "INTEGER" : strcmp(type, "dec") == 0 ? "FLOAT" : strcmp(type, "date") == 0 ? "DATETIME" : "TEXT";
        if (!add)
        {
            snprintf(sql, sizeof sql, "ALTER TABLE \"%s\" ADD COLUMN \"%s\" %s", table, name, declared);
            sqlite3_exec(db, sql, NULL, NULL, NULL); /* fails when the column is there already */
            free(name); free(type); free(value);
            continue;
        }
        snprintf(names + strlen(names), sizeof names - strlen(names), "%s\"%s\"", n ? "," : "", name);
        snprintf(marks + strlen(marks), sizeof marks - strlen(marks), "%s?", n ? "," : "");
        values[n] = value; types[n] = type; n++;
        free(name);
    }
    if (!add) return;
    snprintf(sql, sizeof sql, "INSERT INTO \"%s\" (%s) VALUES (%s)", table, names, marks);
    sqlite3_stmt *insert;
    if (n && sqlite3_prepare_v2(db, sql, -1, &insert, NULL) == SQLITE_OK)
    {
        for (int i = 0; i < n; i++)
        {
            if (strcmp(types[i], "int") == 0) sqlite3_bind_int64(insert, i + 1, strtoll(values[i], NULL, 10));
            else if (strcmp(types[i], "bool") == 0) sqlite3_bind_int(insert, i + 1, strcasecmp(values[i], "true") == 0);
            else if (strcmp(types[i], "dec") == 0) sqlite3_bind_double(insert, i + 1, strtod(values[i], NULL));
            else if (strcmp(types[i], "date") == 0)
            {
                /* 2026-01-31T09:30:00.0000000 -> 2026-01-31 09:30:00 */
                if (strlen(values[i]) > 19) values[i][19] = 0;
                if (values[i][10] == 'T') values[i][10] = ' ';
                sqlite3_bind_text(insert, i + 1, values[i], -1, SQLITE_TRANSIENT);
            }
            else sqlite3_bind_text(insert, i + 1, values[i], -1, SQLITE_TRANSIENT);
        }
        sqlite3_step(insert);
        sqlite3_finalize(insert);
    }
    for (int i = 0; i < n; i++) { free(values[i]); free(types[i]); }
}

/* Reads the company's store into a new SQLite database; 0 when the folder holds no store. */
static int build_database(const char *folder, const char *path)
{
    char file[4200];
    snprintf(file, sizeof file, "%s/company.xml", folder);
    FILE *f = fopen(file, "rb");
    if (!f) return 0;
    fseek(f, 0, SEEK_END);
    long size = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *xml = malloc(size + 1);
    size = (long)fread(xml, 1, size, f);
    xml[size] = 0;
    fclose(f);
    remove(path);
    sqlite3 *db;
    if (sqlite3_open(path, &db) != SQLITE_OK) { free(xml); return 0; }
    sqlite3_exec(db, "BEGIN", NULL, NULL, NULL);
    for (const char *t = strstr(xml, "<table "); t; t = strstr(t + 1, "<table "))
    {
        char *name = between(t, "name=\"", "\"", NULL), sql[512];
        const char *end = element_end(t, "table");
        snprintf(sql, sizeof sql, "CREATE TABLE \"%s\" (\"%sID\" INTEGER)", name, name);
        sqlite3_exec(db, sql, NULL, NULL, NULL);
        for (int add = 0; add < 2; add++)
            for (const char *r = strstr(t, "<row"); r && r < end; r = strstr(r + 1, "<row"))
                fields(db, name, r, element_end(r, "row"), add);
        free(name);
    }
    sqlite3_exec(db, "COMMIT", NULL, NULL, NULL);
    sqlite3_close(db);
    free(xml);
    return 1;
}

/* The loader for other readers of the company database (the SQL Server stand-in, stubs/Sage200SqlServer). */
int sage200_build_database(const char *folder, const char *path)
{
    return build_database(folder, path);
}

/* Data Source=<company folder> chooses the company; a folder with no store is pointed at a database that cannot be opened. */
A SQLDriverConnect(A connection, A window, A in, A inLength, A out, A outMax, A outLength, A completion)
{
    static fn p;
    if (!p) p = (fn)real_function("SQLDriverConnect");
    const char *text = (const char *)in;
    size_t n = (int)inLength >= 0 ? (size_t)(int)inLength : strlen(text);
    char *s = malloc(n + 1);
    memcpy(s, text, n);
    s[n] = 0;
    char *folder = attribute(s, "Data Source");
    char *joined = malloc(n + 4400), database[4200];
    snprintf(database, sizeof database, "%s/company.sql.db", folder ? folder : "");
    if (folder && build_database(folder, database))
        sprintf(joined, "%s;NoCreat=1;Database=%s", s, database);
    else
        sprintf(joined, "%s;NoCreat=1;Database=/nonexistent/%s: no Sage 200 company database/company.sql.db", s, folder ? folder : "");
    A result = p(connection, window, (A)joined, -3, out, outMax, outLength, completion, 0, 0, 0, 0);
    free(s); free(joined); free(folder);
    return result;
}
