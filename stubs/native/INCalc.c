/* Stand-in for INCalc.dll, the native interest engine, which can't be had. It takes the arguments
 * that WrapperINCalc's DllImport declares, reads every input table up to its trailing default entry,
 * and computes from them alone, per module, by these rules:
 *   - the running principal balance of its transactions, each effective from its adjustment date
 *     when set, else its own date; transactions of type 30 (underpayment interest assessed) and 31
 *     (overpayment interest allowed) are the interest already on the transcript (T901, T902);
 *   - interest runs from the return's due date at the earliest, the interest date of the first 150
 *     (return filed and tax assessed): a transaction effective before it counts as made on it (a
 *     payment before the due date is paid on it, IRC 6513(b)), and a credit balance earns no
 *     overpayment interest before a late return was filed, the 150's own date (6611(b)(3));
 *   - simple daily interest (365-day year, not compounded) on that balance up to the run-to date,
 *     at the underpayment rate of the interest table for a balance due and the overpayment rate for
 *     a credit balance, one row for each rate period's days between transaction dates, from its
 *     first day through its last, so rows of consecutive rate periods meet with neither a gap nor an
 *     overlap; each row is rounded to cents and R901, R902 are the
 *     totals of the rounded rows; the penalties listed in the penalty table under 6651(a)(2), (a)(3)
 *     and 6654 bear no interest before notice and demand, so their amounts stay out of the interest
 *     balance, though not out of the balance shown;
 *   - the qsum/transum, modinfo (one underpayment and one overpayment run, not compounded: CCode 2
 *     and 4), trantest and tranres tables that the activity summary reads: in tranres an interest row
 *     (StartDate the day before it begins, Date its last day) for each rate period, and a balance row
 *     (StartDate 0) on each transaction date and interest row end, with CloseBalance the balance
 *     before that day's transactions and CloseAppEvent the balance after them.
 * It answers them in the result text format that ParserINCalc reads. */
#include "stub_common.h"

enum { TRANS = 672, MODSUM = 56, INT = 76, RUNSET = 28, CODE = 92, PEN = 8 };

typedef struct { int date; double amount; int bears; } Event;

static int by_date(const void *a, const void *b) { return ((const Event *)a)->date - ((const Event *)b)->date; }

/* A tranres row of bucket 1 (balance due) or 2 (credit): its date, start date (0 for a balance row),
 * the balance before and after the day's transactions, and an interest row's interest, factor,
 * factor code and the balance the interest is on. */
static void res_row(Text *res, int mod, int date, int start, double before, double after,
                    double interest, double factor, int code, double on) {
    put(res, "%d\t%d\t%d\t%d\t0\t%.2f\t0\t0\t0\t%.2f\t%.8f\t%d\t%.2f\t0\t%.2f\t%.2f\t0\t0\t0\t0\t0\t0\t%.2f\t0\r\n",
        mod, after < 0 ? 2 : 1, date, start, before, interest, factor, code, on, before, after, after);
}

int INCalc_func(const void *trans, const void *modSum, const void *intTbls, const void *runSet,
                const void *tranCodes, const void *penalties, int debugOptions, void **resultText) {
    int nTrans = COUNT(trans, TRANS, 4), nMods = COUNT(modSum, MODSUM, 0), nRates = COUNT(intTbls, INT, 8);
    int nRuns = COUNT(runSet, RUNSET, 0), nCodes = COUNT(tranCodes, CODE, 0), nPens = COUNT(penalties, PEN, 0);
    int runTo = nRuns ? I4(runSet, RUNSET, 0, 4) : 0;
    Text sum = {0}, info = {0}, test = {0}, res = {0};
    Event *events = malloc(sizeof(Event) * (nTrans + 1));

    for (int m = 0; m < nMods; m++) {
        int mod = I4(modSum, MODSUM, m, 0), nEvents = 0, first = 0, due = 0, filed = 0;
        double principal = 0, t901 = 0, t902 = 0, r901 = 0, r902 = 0;
        for (int i = 0; i < nTrans; i++) {
            int date = I4(trans, TRANS, i, 16), adj = I4(trans, TRANS, i, 32);
            if (I4(trans, TRANS, i, 0) == mod && I4(trans, TRANS, i, 12) == 150 && (!filed || date < filed)) {
                filed = date;
                due = adj > 0 ? adj : date;
            }
        }
        for (int i = 0; i < nTrans; i++) {
            if (I4(trans, TRANS, i, 0) != mod) continue;
            int code = I4(trans, TRANS, i, 12), type = I4(trans, TRANS, i, 40);
            int adj = I4(trans, TRANS, i, 32), date = adj > 0 ? adj : I4(trans, TRANS, i, 16);
            double amount = R8(trans, TRANS, i, 24);
            if (date < due) date = due;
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
            events[nEvents].date = date; events[nEvents].amount = amount; events[nEvents].bears = bears; nEvents++;
        }
        qsort(events, nEvents, sizeof(Event), by_date);
        double total = 0, balance = 0;
        int creditFrom = filed > due ? filed : due;
        for (int e = 0; e < nEvents;) {
            int day = events[e].date;
            double before = total;
            for (; e < nEvents && events[e].date == day; e++) {
                total += events[e].amount;
                if (events[e].bears) balance += events[e].amount;
            }
            res_row(&res, mod, day, 0, before, total, 0, 0, 0, 0);
            int from = balance < 0 && day < creditFrom ? creditFrom : day;
            int to = e < nEvents && events[e].date < runTo ? events[e].date : runTo;
            if (balance > -0.005 && balance < 0.005) continue;
            for (int r = 0; r < nRates && from < to; r++) {
                int s, t;
                if (!overlap(from, to, add_days(I4(intTbls, INT, r, 8), -1), add_days(I4(intTbls, INT, r, 12), -1), &s, &t)) continue;
                double rate = R8(intTbls, INT, r, balance > 0 ? 20 : 36) / 100.0;
                double factor = rate * (day_number(t) - day_number(s)) / 365.0, interest = cents(balance * factor);
                if (balance > 0) r901 += interest; else r902 += interest;
                res_row(&res, mod, t, s, balance, balance, interest, factor, balance > 0 ? 1 : 3, balance);
                if (e == nEvents || events[e].date != t) res_row(&res, mod, t, 0, total, total, 0, 0, 0, 0);
            }
        }
        r901 = cents(r901);
        r902 = cents(r902);
        put(&sum, "%d\t%.2f\t%.2f\t%.2f\t%.2f\t%.2f\t%.2f\t%.2f\r\n", mod, principal, r901 + r902, principal + r901 + r902, t901, t902, r901, r902);
        put(&info, "%d\t2\t%d\r\n%d\t4\t%d\r\n", mod, first, mod, first);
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
