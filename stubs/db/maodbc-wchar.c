/* Stand-in database: wrapper for Debian's MariaDB ODBC driver (libmaodbc.so), which setup.sh builds and registers as
   "MariaDB Unicode". The driver's SQLGetData with SQL_C_WCHAR returns a length that counts "Ø" and the character after it
   as one, while the buffer holds the whole text: after such a read that fits the buffer, the length is taken from the
   text's terminating NUL. Every other ODBC function is the driver's own, through the link to libmaodbc.so. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <sql.h>
#include <sqlext.h>

typedef SQLRETURN (*GetData)(SQLHSTMT, SQLUSMALLINT, SQLSMALLINT, SQLPOINTER, SQLLEN, SQLLEN *);

SQLRETURN SQL_API SQLGetData(SQLHSTMT statement, SQLUSMALLINT column, SQLSMALLINT type, SQLPOINTER value,
                             SQLLEN length, SQLLEN *indicator)
{
    static GetData driver;
    if (!driver) driver = (GetData)dlsym(RTLD_NEXT, "SQLGetData");
    SQLRETURN rc = driver(statement, column, type, value, length, indicator);
    if (rc == SQL_SUCCESS && type == SQL_C_WCHAR && value && indicator && *indicator >= 0) {
        const SQLWCHAR *text = value;
        SQLLEN n = 0, max = length / (SQLLEN)sizeof(SQLWCHAR);
        while (n < max && text[n]) n++;
        if (n < max && n * (SQLLEN)sizeof(SQLWCHAR) > *indicator) *indicator = n * sizeof(SQLWCHAR);
    }
    return rc;
}
