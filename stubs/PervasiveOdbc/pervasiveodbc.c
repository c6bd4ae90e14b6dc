/*
 * Stands in for the Sage 50 US ODBC driver (the "Pervasive ODBC Engine Interface"), which no registry
 * serves. It is an ODBC driver that hands every call to the SQLite ODBC driver (Debian's libsqliteodbc)
 * over the company database that the SDK stand-in keeps (company.db in the company's folder), and
 * speaks what the connector sends:
 *  - DBQ=<database name> chooses the company: the folder of that name among the companies the
 *    accounts program lists (the company list file), which becomes Database=<folder>/company.db;
 *  - binary columns (JrnlHdr.JournalGUID) are described as binary to the application, as the SQLite
 *    driver already does in SQLDescribeCol but not in SQLColAttribute;
 *  - PWD must be the company's data access password (odbc.pwd in its folder); a company with none,
 *    an unknown database or a wrong password is refused, as the engine refuses them.
 * Built with: gcc -shared -fPIC -o libpervasiveodbc.so pervasiveodbc.c -ldl
 */
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#ifndef REAL_DRIVER
#define REAL_DRIVER "libsqlite3odbc.so"
#endif
/* Where the SDK stand-in lists the companies (Mono's common application data folder). */
#ifndef COMPANY_LIST
#define COMPANY_LIST "/usr/share/Sage/Peachtree/Company List.txt"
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
            fprintf(stderr, "pervasiveodbc: %s\n", dlerror());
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
FORWARD(SQLConnect) FORWARD(SQLCopyDesc) FORWARD(SQLDataSources) FORWARD(SQLDescribeCol) FORWARD(SQLDescribeParam)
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

/* The SQL type SQLDescribeCol gives a column. */
static short described_type(A statement, A column)
{
    static fn p;
    if (!p) p = (fn)real_function("SQLDescribeCol");
    char name[256];
    short length = 0, type = 0, digits = 0, nullable = 0;
    unsigned long size = 0;
    if (!p || (short)p(statement, column, (A)name, sizeof name, (A)&length, (A)&type, (A)&size, (A)&digits, (A)&nullable, 0, 0, 0) < 0) return 0;
    return type;
}

/* A column's type (SQL_DESC_CONCISE_TYPE 2, SQL_DESC_TYPE 1002) is the binary type SQLDescribeCol gives, when it is one. */
static A column_attribute(const char *name, A statement, A column, A field, A text, A textMax, A textLength, A number)
{
    fn p = (fn)real_function(name);
    A result = p ? p(statement, column, field, text, textMax, textLength, number, 0, 0, 0, 0, 0) : -1;
    if ((short)result >= 0 && number && ((short)field == 2 || (short)field == 1002))
    {
        short type = described_type(statement, column);
        if (type == -2 || type == -3 || type == -4) *(long *)number = type;
    }
    return result;
}

A SQLColAttribute(A statement, A column, A field, A text, A textMax, A textLength, A number)
{
    return column_attribute("SQLColAttribute", statement, column, field, text, textMax, textLength, number);
}

A SQLColAttributes(A statement, A column, A field, A text, A textMax, A textLength, A number)
{
    return column_attribute("SQLColAttributes", statement, column, field, text, textMax, textLength, number);
}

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

/* The folder of the listed company whose folder name is the database name, or NULL. */
static char *company_folder(const char *database)
{
    FILE *list = fopen(COMPANY_LIST, "r");
    if (!list) return NULL;
    char line[4096];
    char *found = NULL;
    while (!found && fgets(line, sizeof line, list))
    {
        line[strcspn(line, "\r\n")] = 0;
        const char *name = strrchr(line, '/');
        name = name ? name + 1 : line;
        if (*database && strcasecmp(name, database) == 0) found = strdup(line);
    }
    fclose(list);
    return found;
}

/* True when the password is the company's data access password. */
static int password_matches(const char *folder, const char *password)
{
    char path[4200], stored[256] = { 0 };
    snprintf(path, sizeof path, "%s/odbc.pwd", folder);
    FILE *file = fopen(path, "r");
    if (!file) return 0;
    size_t n = fread(stored, 1, sizeof stored - 1, file);
    fclose(file);
    stored[n] = 0;
    return password && *stored && strcmp(stored, password) == 0;
}

/* DBQ=<database> chooses the company; a refused connection is pointed at a database that cannot be opened. */
A SQLDriverConnect(A connection, A window, A in, A inLength, A out, A outMax, A outLength, A completion)
{
    static fn p;
    if (!p) p = (fn)real_function("SQLDriverConnect");
    const char *text = (const char *)in;
    size_t n = (int)inLength >= 0 ? (size_t)(int)inLength : strlen(text);
    char *s = malloc(n + 1);
    memcpy(s, text, n);
    s[n] = 0;
    char *database = attribute(s, "DBQ"), *password = attribute(s, "PWD");
    char *folder = database ? company_folder(database) : NULL;
    char *joined = malloc(n + 4400);
    if (folder && password_matches(folder, password))
        sprintf(joined, "%s;NoCreat=1;Database=%s/company.db", s, folder);
    else
        sprintf(joined, "%s;NoCreat=1;Database=/nonexistent/%s: unknown database or wrong password/company.db", s, database ? database : "");
    A result = p(connection, window, (A)joined, -3, out, outMax, outLength, completion, 0, 0, 0, 0);
    free(s); free(joined); free(database); free(password); free(folder);
    return result;
}
