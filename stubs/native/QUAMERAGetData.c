/* Stand-in for QUAMERAGetData.dll, the native engine that turns the account text fetched from the
 * tax system into the account tables; it can't be had. It takes the arguments that
 * WrapperQUAMERAGetData's DllImport declares, reads its TranCode table up to the trailing default
 * entry, and answers the twelve tables that ParserQUAMERAGetData reads, from the account text alone.
 *
 * Account text format (the idrs and cfol bytes, each one or more responses back to back):
 *   - a response's first line starts with its request type, DMSDL or SCAPD (columns 16-19 hold the
 *     master file code and 44-45 the response code, as ProcessModuleIRSService checks them);
 *   - every further line is one record: the table name (abstract, liability, mfstat, module, modval,
 *     notice, ret11abstr, statered, status, tinval, tr000000, tranval), a tab, then the table's
 *     columns tab-separated in the order of its Dll class's properties;
 *   - lines end with LF (a CR before it is dropped); the text ends at the first line that is
 *     neither, as the arrays come without a length.
 * A tr000000 record whose TranType column (the 12th) is empty takes the type of its transaction
 * code from the TranCode table. */
#include "stub_common.h"

static const char *TABLES[] = {"abstract", "liability", "mfstat", "module", "modval", "notice",
                               "ret11abstr", "statered", "status", "tinval", "tr000000", "tranval"};
enum { NTABLES = 12, TRANCODE = 24 };

static int table_of(const char *line) {
    for (int t = 0; t < NTABLES; t++) {
        size_t n = strlen(TABLES[t]);
        if (!strncmp(line, TABLES[t], n) && line[n] == '\t') return t;
    }
    return -1;
}

/* Transaction type of a code from the TranCode table, 0 when it is not there. */
static int tran_type(const void *tranCodes, int nCodes, int code) {
    for (int i = 0; i < nCodes; i++)
        if (I4(tranCodes, TRANCODE, i, 0) == code) return I4(tranCodes, TRANCODE, i, 8);
    return 0;
}

static void read_text(const char *p, Text *tables, const void *tranCodes, int nCodes) {
    for (;;) {
        /* The start of a line is checked before reading on, so reading stops where the text does. */
        int t = table_of(p);
        if (t < 0 && strncmp(p, "DMSDL", 5) && strncmp(p, "SCAPD", 5)) return;
        size_t len = 0;
        while (p[len] && p[len] != '\n') len++;
        if (!p[len]) return;
        const char *next = p + len + 1;
        if (len && p[len - 1] == '\r') len--;
        if (t >= 0) {
            const char *cols = p + strlen(TABLES[t]) + 1, *end = p + len, *c = cols;
            int col = 1;
            while (c < end && col < 12) if (*c++ == '\t') col++;
            if (t == 10 && col == 12 && (c == end || *c == '\t')) {
                /* An empty TranType column (the 12th) takes the type of the code (the 4th). */
                const char *code = cols;
                for (int k = 1; k < 4 && code < end; code++) if (*code == '\t') k++;
                put(&tables[t], "%.*s%d%.*s\r\n", (int)(c - cols), cols,
                    tran_type(tranCodes, nCodes, atoi(code)), (int)(end - c), c);
            } else {
                put(&tables[t], "%.*s\r\n", (int)(end - cols), cols);
            }
        }
        p = next;
    }
}

#define TABLE_ARGS(x) const void *x##Module, const void *x##Tran, const void *x##ModVal, const void *x##TranVal, \
    const void *x##Status, const void *x##Notice, const void *x##Mfstat, const void *x##Abstract, const void *x##Liability, \
    const void *x##RetAbstr, const void *x##Statered, const void *x##TinVal, const void *x##TranProc, const void *x##TaxType, \
    const void *x##TranCanc, const void *x##TranCode, const void *x##Cycle, const void *x##EstCorpCalc, \
    const void *x##EstCorpOther, const void *x##PenMain

int QUAMERAGetData_func2(int tinCnt, int callCode, const char *idrs, const char *cfol, TABLE_ARGS(curr),
                         TABLE_ARGS(new), const void *valCodes, void **outFiles, const char *sysDataPath) {
    int nCodes = COUNT(currTranCode, TRANCODE, 0);

    Text tables[NTABLES] = {{0}};
    if (idrs) read_text(idrs, tables, currTranCode, nCodes);
    if (cfol) read_text(cfol, tables, currTranCode, nCodes);

    Text out = {0};
    for (int t = 0; t < NTABLES; t++) {
        char name[32];
        snprintf(name, sizeof name, "%s.csv", TABLES[t]);
        put_table(&out, name, &tables[t]);
        free(tables[t].p);
    }
    *outFiles = to_bstr(&out);
    return 0;
}
