/* Stand-in for INCalc.dll, the native interest engine, which can't be had. It takes the arguments
 * that WrapperINCalc's DllImport declares, reads every input table up to its trailing default entry,
 * and computes from them alone, per module:
 *   - the running principal balance of its transactions, each effective from its adjustment date
 *     when set, else its own date; transactions of type 30 (underpayment interest assessed) and 31
 *     (overpayment interest allowed) are the interest already on the transcript (T901, T902);
 *   - simple daily interest on that balance up to the run-to date, at the underpayment rate of the
 *     interest table for a balance due and the overpayment rate for a credit balance, split where
 *     the rate changes (R901, R902); the penalties listed in the penalty table under 6651(a)(2),
 *     (a)(3) and 6654 bear no interest before notice and demand, so their amounts stay out of it;
 *   - the qsum/transum, modinfo, trantest and tranres tables that the activity summary reads.
 * It answers them in the result text format that ParserINCalc reads. */
#include "stub_common.h"

enum { TRANS = 672, MODSUM = 56, INT = 76, RUNSET = 28, CODE = 92, PEN = 8 };

typedef struct { int date; double amount; } Event;

static int by_date(const void *a, const void *b) { return ((const Event *)a)->date - ((const Event *)b)->date; }

int INCalc_func(const void *trans, const void *modSum, const void *intTbls, const void *runSet,
                const void *tranCodes, const void *penalties, int debugOptions, void **resultText) {
    int nTrans = COUNT(trans, TRANS, 4), nMods = COUNT(modSum, MODSUM, 0), nRates = COUNT(intTbls, INT, 8);
    int nRuns = COUNT(runSet, RUNSET, 0), nCodes = COUNT(tranCodes, CODE, 0), nPens = COUNT(penalties, PEN, 0);
    int runTo = nRuns ? I4(runSet, RUNSET, 0, 4) : 0;
    Text sum = {0}, info = {0}, test = {0}, res = {0};
    Event *events = malloc(sizeof(Event) * (nTrans + 1));

    for (int m = 0; m < nMods; m++) {
        int mod = I4(modSum, MODSUM, m, 0), nEvents = 0, first = 0;
        double principal = 0, t901 = 0, t902 = 0, r901 = 0, r902 = 0;
        for (int i = 0; i < nTrans; i++) {
            if (I4(trans, TRANS, i, 0) != mod) continue;
            int code = I4(trans, TRANS, i, 12), type = I4(trans, TRANS, i, 40);
            int adj = I4(trans, TRANS, i, 32), date = adj > 0 ? adj : I4(trans, TRANS, i, 16);
            double amount = R8(trans, TRANS, i, 24);
            for (int c = 0; c < nCodes && !type; c++) if (I4(tranCodes, CODE, c, 0) == code) type = I4(tranCodes, CODE, c, 60);
            put(&test, "%d\t%d\t%d\t%d\t%d\t0\t0\t%.2f\t0\r\n", I4(trans, TRANS, i, 4), mod, date, type, code, amount);
            if (!first || date < first) first = date;
            if (type == 30) { t901 += amount; continue; }
            if (type == 31) { t902 += amount; continue; }
            principal += amount;
            int bears = 1;
            for (int p = 0; p < nPens; p++) {
                int pen = I4(penalties, PEN, p, 0);
                if (I4(penalties, PEN, p, 4) == code && (pen == 100002 || pen == 100003 || pen == 101002)) bears = 0;
            }
            if (bears) { events[nEvents].date = date; events[nEvents].amount = amount; nEvents++; }
        }
        qsort(events, nEvents, sizeof(Event), by_date);
        double balance = 0;
        for (int e = 0; e < nEvents; e++) {
            balance += events[e].amount;
            int from = events[e].date, to = e + 1 < nEvents ? events[e + 1].date : runTo;
            if (to > runTo) to = runTo;
            if (balance > -0.005 && balance < 0.005) continue;
            for (int r = 0; r < nRates && from < to; r++) {
                int s, t;
                if (!overlap(from, to, I4(intTbls, INT, r, 8), I4(intTbls, INT, r, 12), &s, &t)) continue;
                double rate = R8(intTbls, INT, r, balance > 0 ? 20 : 36) / 100.0;
                double factor = rate * (day_number(t) - day_number(s)) / 365.0, interest = balance * factor;
                if (balance > 0) r901 += interest; else r902 += interest;
                put(&res, "%d\t%d\t%d\t%d\t0\t%.2f\t0\t0\t0\t%.2f\t%.8f\t%d\t%.2f\t0\t%.2f\t0\t0\t0\t0\t0\t0\t0\t%.2f\t0\r\n",
                    mod, balance > 0 ? 1 : 2, t, s, balance, interest, factor, balance > 0 ? 1 : 3, balance, balance, balance);
            }
        }
        r901 = (double)(long long)(r901 * 100 + 0.5) / 100;
        r902 = (double)(long long)(r902 * 100 - 0.5) / 100;
        put(&sum, "%d\t%.2f\t%.2f\t%.2f\t%.2f\t%.2f\t%.2f\t%.2f\r\n", mod, principal, r901 + r902, principal + r901 + r902, t901, t902, r901, r902);
        put(&info, "%d\t1\t%d\r\n%d\t3\t%d\r\n", mod, first, mod, first);
    }
    free(events);

    Text out = {0};
    struct { const char *name; Text *t; } tables[] = {
        {"transum.csv", &sum}, {"qsum.csv", &sum}, {"modinfo.csv", &info}, {"trantest.csv", &test}, {"tranres.csv", &res}};
    for (size_t i = 0; i < sizeof tables / sizeof tables[0]; i++) put_table(&out, tables[i].name, tables[i].t);
    free(sum.p); free(info.p); free(test.p); free(res.p);
    *resultText = to_bstr(&out);
    return 0;
}
