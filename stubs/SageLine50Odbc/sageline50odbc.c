/*
 * Stands in for the Sage 50 (UK) ODBC driver (the SageLine50vNN data sources), which no registry
 * serves. It is an ODBC driver that hands every call to the SQLite ODBC driver (Debian's
 * libsqliteodbc) over the company store that the data objects stand-in keeps (company.db in the
 * company's data folder), and speaks the two things of Sage's dialect that the connector uses:
 *  - DIR=<data folder> in the connection string chooses the company (Database=<DIR>/company.db);
 *  - Oracle-style outer joins, "A.x = B.y(+)" in WHERE with both tables listed in FROM, which
 *    become "FROM A LEFT JOIN B ON A.x = B.y".
 *  - SQLRowCount gives the number of rows a SELECT returns, as Sage's driver does.
 * Built with: gcc -shared -fPIC -o libsageline50odbc.so sageline50odbc.c -ldl
 */
#include <ctype.h>
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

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
            fprintf(stderr, "sageline50odbc: %s\n", dlerror());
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

FORWARD(SQLAllocConnect) FORWARD(SQLAllocEnv) FORWARD(SQLBindCol)
FORWARD(SQLBindParam) FORWARD(SQLBindParameter) FORWARD(SQLBrowseConnect) FORWARD(SQLBulkOperations) FORWARD(SQLCancel)
FORWARD(SQLCloseCursor) FORWARD(SQLColAttribute) FORWARD(SQLColAttributes) FORWARD(SQLColumnPrivileges) FORWARD(SQLColumns)
FORWARD(SQLConnect) FORWARD(SQLCopyDesc) FORWARD(SQLDataSources) FORWARD(SQLDescribeCol) FORWARD(SQLDescribeParam)
FORWARD(SQLDisconnect) FORWARD(SQLDrivers) FORWARD(SQLEndTran) FORWARD(SQLError) FORWARD(SQLExecute)
FORWARD(SQLExtendedFetch) FORWARD(SQLFetch) FORWARD(SQLFetchScroll) FORWARD(SQLForeignKeys) FORWARD(SQLFreeConnect)
FORWARD(SQLFreeEnv) FORWARD(SQLFreeStmt) FORWARD(SQLGetConnectAttr) FORWARD(SQLGetConnectOption)
FORWARD(SQLGetCursorName) FORWARD(SQLGetData) FORWARD(SQLGetDescField) FORWARD(SQLGetDescRec) FORWARD(SQLGetDiagField)
FORWARD(SQLGetDiagRec) FORWARD(SQLGetEnvAttr) FORWARD(SQLGetFunctions) FORWARD(SQLGetInfo) FORWARD(SQLGetStmtAttr)
FORWARD(SQLGetStmtOption) FORWARD(SQLGetTypeInfo) FORWARD(SQLMoreResults) FORWARD(SQLNativeSql) FORWARD(SQLNumParams)
FORWARD(SQLNumResultCols) FORWARD(SQLParamData) FORWARD(SQLParamOptions) FORWARD(SQLPrimaryKeys) FORWARD(SQLProcedureColumns)
FORWARD(SQLProcedures) FORWARD(SQLPutData) FORWARD(SQLSetConnectAttr) FORWARD(SQLSetConnectOption)
FORWARD(SQLSetCursorName) FORWARD(SQLSetDescField) FORWARD(SQLSetDescRec) FORWARD(SQLSetEnvAttr) FORWARD(SQLSetParam)
FORWARD(SQLSetPos) FORWARD(SQLSetScrollOptions) FORWARD(SQLSetStmtAttr) FORWARD(SQLSetStmtOption) FORWARD(SQLSpecialColumns)
FORWARD(SQLStatistics) FORWARD(SQLTablePrivileges) FORWARD(SQLTables) FORWARD(SQLTransact)

/* Finds a keyword outside quotes, as a whole word, ignoring case; returns its position or NULL. */
static char *find_word(char *from, const char *word)
{
    size_t n = strlen(word);
    int quoted = 0;
    for (char *p = from; *p; p++)
    {
        if (*p == '\'') quoted = !quoted;
        if (!quoted && strncasecmp(p, word, n) == 0 && (p == from || !isalnum((unsigned char)p[-1]) && p[-1] != '_')
            && !isalnum((unsigned char)p[n]) && p[n] != '_')
            return p;
    }
    return NULL;
}

static char *copy(const char *from, size_t n)
{
    char *s = malloc(n + 1);
    memcpy(s, from, n);
    s[n] = 0;
    return s;
}

/* The table (or alias) a "TABLE.COLUMN" operand belongs to, between start and the dot. */
static char *table_of(const char *start, const char *end)
{
    const char *dot = NULL;
    for (const char *p = start; p < end; p++) if (*p == '.') dot = p;
    while (start < end && isspace((unsigned char)*start)) start++;
    return dot ? copy(start, dot - start) : NULL;
}

/*
 * Rewrites "SELECT .. FROM t1, t2 [alias], .. WHERE .. A.x = B.y(+) .." so that each table on the
 * (+) side is joined with LEFT JOIN on its conditions, and those conditions leave WHERE. Returns a
 * new string, or NULL when the statement has no (+).
 */
static char *rewrite_outer_joins(const char *sql)
{
    if (!strstr(sql, "(+)")) return NULL;
    char *s = strdup(sql);
    char *from = find_word(s, "FROM"), *where = from ? find_word(from, "WHERE") : NULL;
    if (!where) { free(s); return NULL; }
    char *end = NULL;
    const char *tails[] = { "ORDER BY", "GROUP BY", "HAVING" };
    for (int t = 0; t < 3; t++)
    {
        char *e = find_word(where, tails[t]);
        if (e && (!end || e < end)) end = e;
    }
    if (!end) end = where + strlen(where);

    char *tables = copy(from + 4, where - from - 4);
    char *conditions = copy(where + 5, end - where - 5);
    size_t cap = strlen(sql) * 2 + 256;
    char *joins = calloc(cap, 1), *rest = calloc(cap, 1);

    /* Each outer join condition of the WHERE (joined by AND): move it to the ON of its optional table. */
    char *optional[32]; char *on[32]; int count = 0;
    char *c = conditions;
    while (*c)
    {
        char *and = find_word(c, "AND");
        char *stop = and ? and : c + strlen(c);
        char *condition = copy(c, stop - c);
        char *mark = strstr(condition, "(+)");
        char *eq = strchr(condition, '=');
        if (mark && eq && count < 32)
        {
            char *side = mark < eq ? table_of(condition, mark) : table_of(eq + 1, mark);
            char *clean = calloc(strlen(condition) + 1, 1);
            for (char *p = condition, *q = clean; *p; )
            {
                if (strncmp(p, "(+)", 3) == 0) p += 3; else *q++ = *p++;
            }
            /* Strip the brackets the query builder puts round each condition group. */
            char *b = clean; while (*b == ' ' || *b == '(') b++;
            char *z = b + strlen(b); while (z > b && (z[-1] == ' ' || z[-1] == ')')) *--z = 0;
            int k;
            for (k = 0; k < count && strcasecmp(optional[k], side); k++) ;
            if (k == count) { optional[count] = side; on[count] = strdup(b); count++; }
            else { char *both = malloc(strlen(on[k]) + strlen(b) + 6); sprintf(both, "%s AND %s", on[k], b); free(on[k]); on[k] = both; free(side); }
            free(clean);
            int open = 0, close = 0;
            for (char *p = condition; *p; p++) { if (*p == '(' && strncmp(p, "(+)", 3)) open++; if (*p == ')' && !(p >= condition + 2 && strncmp(p - 2, "(+)", 3) == 0)) close++; }
            strcat(rest, rest[0] ? " AND " : " ");
            for (; open > close; open--) strcat(rest, "(");
            strcat(rest, "1 = 1");
            for (; close > open; close--) strcat(rest, ")");
        }
        else
        {
            /* A (+) that marks no join side (e.g. after IS NOT NULL) means nothing: it is dropped. */
            for (char *p; (p = strstr(condition, "(+)")); ) memmove(p, p + 3, strlen(p + 3) + 1);
            strcat(rest, rest[0] ? " AND" : "");
            strcat(rest, condition);
        }
        free(condition);
        if (!and) break;
        c = and + 3;
    }

    /* FROM keeps the tables that are not optional; each optional one is LEFT JOINed after them. */
    char *kept = calloc(cap, 1);
    char *t = strtok(tables, ",");
    char *optional_text[32] = { 0 };
    while (t)
    {
        while (isspace((unsigned char)*t)) t++;
        char *e = t + strlen(t); while (e > t && isspace((unsigned char)e[-1])) *--e = 0;
        char *name = strrchr(t, ' '); name = name ? name + 1 : t;
        int k;
        for (k = 0; k < count && strcasecmp(optional[k], name); k++) ;
        if (k < count) optional_text[k] = strdup(t);
        else { if (kept[0]) strcat(kept, ", "); strcat(kept, t); }
        t = strtok(NULL, ",");
    }
    for (int k = 0; k < count; k++)
    {
        sprintf(joins + strlen(joins), " LEFT JOIN %s ON %s", optional_text[k] ? optional_text[k] : optional[k], on[k]);
        free(optional[k]); free(on[k]); free(optional_text[k]);
    }

    char *out = malloc(strlen(sql) + strlen(kept) + strlen(joins) + strlen(rest) + 64);
    sprintf(out, "%.*sFROM %s%s WHERE%s %s", (int)(from - s), s, kept, joins, rest, end);
    free(s); free(tables); free(conditions); free(joins); free(rest); free(kept);
    return out;
}

/* The connection of each statement, and the row count of the SELECT it last ran. */
#define STATEMENTS 256
static struct { A statement, connection; long rows; int counted; } statements[STATEMENTS];

static int slot(A statement)
{
    for (int i = 0; i < STATEMENTS; i++) if (statements[i].statement == statement) return i;
    return -1;
}

static A call(const char *name, A a, A b, A c, A d, A e)
{
    fn p = (fn)real_function(name);
    return p ? p(a, b, c, d, e, 0, 0, 0, 0, 0, 0, 0) : -1;
}

static void remember(A statement, A connection)
{
    int i = slot(statement);
    if (i < 0) i = slot(0);
    if (i >= 0) { statements[i].statement = statement; statements[i].connection = connection; statements[i].counted = 0; }
}

A SQLAllocHandle(A type, A input, A output)
{
    A result = call("SQLAllocHandle", type, input, output, 0, 0);
    if ((short)result >= 0 && (short)type == 3) remember(*(A *)output, input);
    return result;
}

A SQLAllocStmt(A connection, A output)
{
    A result = call("SQLAllocStmt", connection, output, 0, 0, 0);
    if ((short)result >= 0) remember(*(A *)output, connection);
    return result;
}

A SQLFreeHandle(A type, A handle)
{
    if ((short)type == 3) { int i = slot(handle); if (i >= 0) statements[i].statement = 0; }
    return call("SQLFreeHandle", type, handle, 0, 0, 0);
}

/* Counts the rows of a SELECT on a statement of its own, for SQLRowCount. */
static void count_rows(A statement, const char *sql)
{
    int i = slot(statement);
    if (i < 0) return;
    statements[i].counted = 0;
    while (isspace((unsigned char)*sql)) sql++;
    if (strncasecmp(sql, "SELECT", 6)) return;
    A counter = 0;
    if ((short)call("SQLAllocHandle", 3, statements[i].connection, (A)&counter, 0, 0) < 0) return;
    char *query = malloc(strlen(sql) + 40);
    char *order = find_word((char *)sql, "ORDER BY");
    sprintf(query, "SELECT COUNT(*) FROM (%.*s)", order ? (int)(order - sql) : (int)strlen(sql), sql);
    long rows = 0;
    fn exec = (fn)real_function("SQLExecDirect");
    if ((short)exec(counter, (A)query, -3, 0, 0, 0, 0, 0, 0, 0, 0, 0) >= 0 && (short)call("SQLFetch", counter, 0, 0, 0, 0) >= 0
        && (short)call("SQLGetData", counter, 1, -25 /* SQL_C_SBIGINT */, (A)&rows, 0) >= 0)
    {
        statements[i].rows = rows;
        statements[i].counted = 1;
    }
    call("SQLFreeHandle", 3, counter, 0, 0, 0);
    free(query);
}

A SQLRowCount(A statement, A rows)
{
    A result = call("SQLRowCount", statement, rows, 0, 0, 0);
    int i = slot(statement);
    if ((short)result >= 0 && i >= 0 && statements[i].counted) *(long *)rows = statements[i].rows;
    return result;
}

static A call_with_sql(const char *name, A handle, A text, A length)
{
    static fn exec, prepare;
    fn *p = strcmp(name, "SQLExecDirect") == 0 ? &exec : &prepare;
    if (!*p) *p = (fn)real_function(name);
    const char *sql = (const char *)text;
    char *owned = NULL;
    if (sql) sql = owned = copy(sql, (int)length >= 0 ? (size_t)(int)length : strlen(sql));
    /* Dates compare as dates: a literal '2026-12-14T00:00:00' is written as the store keeps dates, '2026-12-14 00:00:00'. */
    for (char *d = owned; d && (d = strchr(d, '\'')); d++) if (strnlen(d, 12) > 11 && isdigit((unsigned char)d[1]) && d[5] == '-' && d[8] == '-' && d[11] == 'T') d[11] = ' ';
    char *rewritten = sql ? rewrite_outer_joins(sql) : NULL;
    if (sql && strcmp(name, "SQLExecDirect") == 0) count_rows(handle, rewritten ? rewritten : sql);
    A result = (*p)(handle, rewritten ? (A)rewritten : (owned ? (A)owned : text), rewritten || owned ? -3 : length, 0, 0, 0, 0, 0, 0, 0, 0, 0);
    free(rewritten);
    free(owned);
    return result;
}

A SQLExecDirect(A statement, A text, A length)
{
    return call_with_sql("SQLExecDirect", statement, text, length);
}

A SQLPrepare(A statement, A text, A length)
{
    return call_with_sql("SQLPrepare", statement, text, length);
}

/* DIR=<data folder> chooses the company: it becomes Database=<folder>/company.db for the SQLite driver. */
A SQLDriverConnect(A connection, A window, A in, A inLength, A out, A outMax, A outLength, A completion)
{
    static fn p;
    if (!p) p = (fn)real_function("SQLDriverConnect");
    const char *text = (const char *)in;
    size_t n = (int)inLength >= 0 ? (size_t)(int)inLength : strlen(text);
    char *s = copy(text, n);
    char *dir = NULL;
    for (char *k = s; k && *k; )
    {
        if (strncasecmp(k, "DIR=", 4) == 0)
        {
            char *v = k + 4, *e = strchr(v, ';');
            dir = e ? copy(v, e - v) : strdup(v);
            break;
        }
        k = strchr(k, ';');
        if (k) k++;
    }
    if (dir && *dir)
    {
        char *joined = malloc(n + strlen(dir) + 32);
        sprintf(joined, "%s;Database=%s/company.db", s, dir);
        free(s);
        s = joined;
    }
    free(dir);
    A result = p(connection, window, (A)s, -3, out, outMax, outLength, completion, 0, 0, 0, 0);
    free(s);
    return result;
}
