/* Stand-in for INPenalty.dll, the native penalty engine, which can't be had. It takes the arguments
 * that WrapperINPenalty's DllImport declares, reads the input tables it needs up to their trailing
 * default entry, and computes for each SPenMain entry one penalty with the plain statutory rules:
 *   100001 failure to file, 6651(a)(1): 5% of the assessed tax a month or part month late, at most 25%
 *   100002 / 100003 failure to pay, 6651(a)(2)/(a)(3): 0.5% a month or part month, at most 25%
 *   102001 fraud, 6663: 75%; 103001-103003 accuracy, 6662: PenRate % (20 when unset)
 *   101002 estimated tax, 6654: each installment's shortfall at the underpayment rate until paid
 * Each result row carries the penalty's date as its suspension date, and as its adjustment date the
 * date from which interest on it runs. It answers the tables in the result text format that
 * ParserINPenalty reads. */
#include "stub_common.h"

/* Marshalled sizes and field offsets of the structs in PICalcService.Core.Structs. */
enum { RATE = 16, FTPNOT = 28, FTPCALC = 56, ESTOTH = 27, ESTCALC = 284, PENMAIN = 24, ACC = 64 };

/* estpayind.csv columns up to CredElect: PenCode, RecType, RetDueDate, TaxYrEnd, the credits and other
 * tax (0), WithHold, CurrYrTax, the safe harbor columns (0), TotalPayDue, InstNo, InstDue, InstPDate,
 * InstAmtDue, InstPYAmt, CredElect. */
#define EST_ROW "%d\t%d\t%d\t%d\t0\t0\t0\t0\t0\t0\t%.2f\t%.2f\t0\t0\t0\t0\t0\t%.2f\t%d\t%d\t%d\t%.2f\t%.2f\t%.2f"

/* A credit toward the estimated tax: the installment it counts for (5: after the last), its date and amount. */
typedef struct { int quarter, date; double amount; } Credit;
static int by_quarter_and_date(const void *a, const void *b) {
    const Credit *x = a, *y = b;
    return x->quarter != y->quarter ? x->quarter - y->quarter : x->date - y->date;
}

/* Underpayment interest on amount from start to a payment's date: one RecType 2 row (after the
 * installment's columns up to CredElect) for each rate period, with the payment's yyyyMM, the rate
 * period's own first and last day and the days the row's interest is on; returns the rows' interest,
 * each rounded to cents, and adds to *rows the rows written. */
static double rate_interest(Text *t, const char *row, const void *rates, int nRates, double amount, int start, int paid, double *lastRate, int *rows) {
    double total = 0;
    for (int r = 0; r < nRates; r++) {
        int from, to, first = I4(rates, RATE, r, 0), last = I4(rates, RATE, r, 4);
        if (!overlap(start, paid, first, last, &from, &to)) continue;
        *lastRate = R8(rates, RATE, r, 8);
        long days = day_number(to) - day_number(from);
        double interest = cents(amount * *lastRate * days / 365.0);
        total += interest;
        ++*rows;
        put(t, "%s\t%d\t0\t%d\t%d\t365\t%ld\t%.4f\t%.2f\r\n", row, paid / 100, first, last, days, *lastRate, interest);
    }
    return total;
}

/* One row of ftf_a1 (a1, with its InitPen and A2Pen columns), ftp_a2 or ftp_a3 (after pre, the
 * notice's PNum and NotDate): no payments, and no concurrent failure to pay reduction (A2Pen 0). */
static void month_row(Text *t, const char *pre, int a1, int s, int e, int us, int ue, int month, int monthCode,
                      double tax, double cumTax, double balance, double rate, double totRate, double pen, double cum) {
    put(t, "%s%d\t%d\t%d\t%d\t%d\t%d\t%.2f\t%.2f\t0\t0\t%.2f\t%.4f\t%.4f\t", pre, s, e, us, ue, month, monthCode,
        tax, cumTax, balance, rate, totRate);
    if (a1) put(t, "%.2f\t0\t", pen);
    put(t, "%.2f\t%.2f\r\n", pen, cum);
}

/* Rows of a failure to file or failure to pay penalty: month 0 holds the tax as of the start date,
 * then one row a month or part month (MonthCode 1 for failure to file, the month's number for
 * failure to pay, whose last month ends on end when that is earlier and which then closes the run
 * with a row of rate 0 up to end); returns the penalty and sets *months. */
static double monthly(Text *t, const char *pre, int a1, int start, int end, double tax, double rate, int maxMonths, int *months) {
    *months = months_or_part(start, end);
    if (*months > maxMonths) *months = maxMonths;
    double cum = 0;
    int e = start;
    month_row(t, pre, a1, start, start, start, start, 0, 0, tax, tax, tax, rate, 0, 0, 0);
    for (int m = 1; m <= *months; m++) {
        cum += tax * rate;
        int s = add_days(add_months(start, m - 1), 1);
        e = add_months(start, m);
        if (!a1 && e > end) e = end;
        month_row(t, pre, a1, s, e, s, e, m, a1 ? 1 : m, 0, tax, tax, rate, rate * m, tax * rate, cum);
    }
    if (!a1 && *months)
        month_row(t, pre, 0, add_days(e, 1), end, add_days(e, 1), end, *months + 1, *months + 1, 0, tax, tax, 0, rate * *months, 0, cum);
    return cum;
}

int INPenalty_func(const void *underInt, const void *ftpNot, const void *ftpCalc, const void *ftpAssPayExist,
                   const void *ftpAgreements, const void *ftdRoft, const void *ftdNotice, const void *ftdMakeUpdates,
                   const void *ftdDesg, const void *ftdCredits, const void *ftdAdditional, const void *estIndOther,
                   const void *estIndCalc, const void *estCorpOther, const void *estCorpCalc, const void *runPen,
                   const void *penTranscript, const void *penMain, const void *accCalc, const void *accAdjTaxItc,
                   const void *runMod, const void *nmRec, const void *intTbls, const void *runSet, const void *decRate,
                   const void *tranCodes, int debugOptions, void **resultText) {
    int nRates = COUNT(underInt, RATE, 0), nNot = COUNT(ftpNot, FTPNOT, 0), nFtp = COUNT(ftpCalc, FTPCALC, 0);
    int nOth = COUNT(estIndOther, ESTOTH, 0), nEst = COUNT(estIndCalc, ESTCALC, 0);
    int nPen = COUNT(penMain, PENMAIN, 0), nAcc = COUNT(accCalc, ACC, 0);

    Text res = {0}, a1 = {0}, a2 = {0}, a3 = {0}, frd = {0}, est = {0};
    for (int p = 0; p < nPen; p++) {
        int code = I4(penMain, PENMAIN, p, 0), num = I4(penMain, PENMAIN, p, 4);
        int due = I4(penMain, PENMAIN, p, 8), thru = I4(penMain, PENMAIN, p, 12);
        int extDue = I4(penMain, PENMAIN, p, 16), received = I4(penMain, PENMAIN, p, 20);
        double amount = 0; int date = 0, tc = 0, penNum = num;
        if (code >= 100001 && code <= 100003) {
            int f = -1;
            for (int i = 0; i < nFtp; i++)
                if (I4(ftpCalc, FTPCALC, i, 0) == code && I4(ftpCalc, FTPCALC, i, 4) == num) f = i;
            if (f < 0) continue;
            double tax = R8(ftpCalc, FTPCALC, f, 40);
            int months;
            if (code == 100001) {
                /* The table is kept only when the return is late: the rate, the months, then the
                 * return's received, computed through, due and extended due dates with the total;
                 * else its rows are taken back. */
                size_t before = a1.len;
                amount = monthly(&a1, "", 1, extDue > 0 ? extDue : due, received, tax, 0.05, 5, &months);
                if (months) month_row(&a1, "", 1, received, thru, due, extDue, months, 2, tax, tax, tax, 0.05, 0.05 * months, amount, amount);
                else a1.p[a1.len = before] = 0;
                date = received; tc = 166;
            } else if (code == 100002) {
                amount = monthly(&a2, "", 0, due, thru, tax, 0.005, 50, &months);
                date = thru; tc = 276;
            } else {
                int n = -1;
                for (int i = 0; i < nNot; i++)
                    if (I4(ftpNot, FTPNOT, i, 0) == code && I4(ftpNot, FTPNOT, i, 4) == num) n = i;
                if (n < 0) continue;
                int notDate = I4(ftpNot, FTPNOT, n, 8);
                double unpaid = R8(ftpNot, FTPNOT, n, 20) != 0 ? R8(ftpNot, FTPNOT, n, 20) : tax;
                char pre[32];
                snprintf(pre, sizeof pre, "%d\t%d\t", num, notDate);
                amount = monthly(&a3, pre, 0, add_days(notDate, 21), thru, unpaid, 0.005, 50, &months);
                date = thru; tc = 276;
            }
        } else if (code == 102001 || (code >= 103001 && code <= 103003)) {
            int a = -1;
            for (int i = 0; i < nAcc; i++)
                if (I4(accCalc, ACC, i, 0) == code && I4(accCalc, ACC, i, 4) == num) a = i;
            if (a < 0) continue;
            double rate = code == 102001 ? 0.75 : (R8(accCalc, ACC, a, 16) != 0 ? R8(accCalc, ACC, a, 16) : 20) / 100.0;
            double base = R8(accCalc, ACC, a, 32);
            amount = base * rate;
            date = due; tc = code == 102001 ? 320 : 240;
            put(&frd, "%d\t%d\t%d\t%d\t0\t%d\t%.4f\t%.2f\t%.2f\t%.2f\t0\t0\t0\t0\t%.2f\t0\t%d\r\n",
                code, num, due, extDue, thru, rate, base, base, amount, amount, thru);
        } else if (code == 101002) {
            int e = -1;
            for (int i = 0; i < nEst; i++) if (I4(estIndCalc, ESTCALC, i, 0) == code) e = i;
            if (e < 0) continue;
            /* The required installment: a quarter of the lesser of 90% of the year's tax and, unless
             * there was no prior-year return (NPYrRet), the prior year's tax. */
            double currTax = R8(estIndCalc, ESTCALC, e, 12), pyTax = R8(estIndCalc, ESTCALC, e, 44), annual = 0.9 * currTax;
            if (!I4(estIndCalc, ESTCALC, e, 280) && pyTax < annual) annual = pyTax;
            double required = annual / 4, withheld = 0, paid[5] = {0}, credElect[4] = {0};
            int instDue[4], fy = I4(estIndCalc, ESTCALC, e, 216) * 10000 + 1231;
            for (int q = 0; q < 4; q++) instDue[q] = I4(estIndCalc, ESTCALC, e, 196 + 4 * q);
            /* Credits toward each installment (quarter 5: after the last one), in date order: its
             * payments, and on its due date a quarter of the withholding and its credit elect. */
            Credit *credits = calloc(nOth + 8, sizeof *credits);
            int nCredits = 0;
            for (int i = 0; i < nOth; i++) {
                int type = I4(estIndOther, ESTOTH, i, 0), q = I4(estIndOther, ESTOTH, i, 4);
                double amt = -R8(estIndOther, ESTOTH, i, 16);
                if (type == 5) withheld += amt;
                else if (type == 2 && q >= 1 && q <= 5) credits[nCredits++] = (Credit){q, I4(estIndOther, ESTOTH, i, 12), amt}, paid[q - 1] += amt;
                else if (type == 3 && q >= 1 && q <= 4) credits[nCredits++] = (Credit){q, instDue[q - 1], amt}, credElect[q - 1] += amt;
            }
            for (int q = 1; q <= 4; q++) credits[nCredits++] = (Credit){q, instDue[q - 1], withheld / 4};
            qsort(credits, nCredits, sizeof *credits, by_quarter_and_date);
            /* The shortfall runs to the thru date, but no later than the return's due date. Each
             * credit first pays the earliest shortfall still owed, up to that date: one RecType 2
             * group per payment; what is left goes toward its own installment. */
            int end = due > 0 && due < thru ? due : thru, rows[4] = {0};
            double carry = 0, shortfall[4] = {0}, owed[4] = {0}, pen[4] = {0}, lastRate[4] = {0};
            char row[256];
            for (int c = 0, q = 1; q <= 5; q++) {
                for (; c < nCredits && credits[c].quarter == q; c++) {
                    double amt = credits[c].amount;
                    for (int k = 0; k < q - 1 && amt > 0 && credits[c].date < end; k++) {
                        if (owed[k] <= 0) continue;
                        double applied = owed[k] < amt ? owed[k] : amt;
                        snprintf(row, sizeof row, EST_ROW, code, 2, due, fy, withheld, currTax, annual, k + 1, instDue[k], credits[c].date, shortfall[k], applied, 0.0);
                        pen[k] += rate_interest(&est, row, underInt, nRates, applied, instDue[k], credits[c].date, &lastRate[k], &rows[k]);
                        owed[k] -= applied; amt -= applied;
                    }
                    carry += amt;
                }
                if (q == 5) break;
                shortfall[q - 1] = owed[q - 1] = carry < required ? required - carry : 0;
                carry = carry < required ? 0 : carry - required;
            }
            free(credits);
            for (int k = 0; k < 4; k++) {
                if (owed[k] > 0) {
                    snprintf(row, sizeof row, EST_ROW, code, 2, due, fy, withheld, currTax, annual, k + 1, instDue[k], end, shortfall[k], owed[k], 0.0);
                    pen[k] += rate_interest(&est, row, underInt, nRates, owed[k], instDue[k], end, &lastRate[k], &rows[k]);
                }
                /* An installment that is not short still has its row, with nothing due and no period. */
                if (!rows[k]) {
                    snprintf(row, sizeof row, EST_ROW, code, 2, due, fy, withheld, currTax, annual, k + 1, instDue[k], instDue[k], 0.0, 0.0, 0.0);
                    put(&est, "%s\t%d\t0\t0\t0\t365\t0\t0\t0\r\n", row, instDue[k] / 100);
                }
                int days = end > instDue[k] ? (int)(day_number(end) - day_number(instDue[k])) : 0;
                amount += pen[k];
                snprintf(row, sizeof row, EST_ROW, code, 1, due, fy, withheld, currTax, annual, k + 1, instDue[k], end, required, paid[k] + withheld / 4, credElect[k]);
                put(&est, "%s\t0\t0\t%d\t%d\t365\t%d\t%.4f\t%.2f\r\n", row, add_months(instDue[k], -3), instDue[k], days, lastRate[k], pen[k]);
            }
            date = end; tc = 176; penNum = 0;
        } else continue;
        amount = cents(amount);
        /* Interest on the failure to file, fraud and accuracy penalties runs from the return's due
         * date (6601(e)(2)(B)); on the others from their own date. */
        int interestFrom = (code == 100001 || code >= 102001) && due > 0 ? due : date;
        put(&res, "%d\t%d\t%d\t%.2f\t%d\t%d\t%d\r\n", code, penNum, date, amount, tc, date, interestFrom);
    }

    Text out = {0};
    struct { const char *name; Text *t; } tables[] = {
        {"pen_res.csv", &res}, {"ftf_a1.csv", &a1}, {"ftp_a2.csv", &a2}, {"ftp_a3.csv", &a3},
        {"frdacc.csv", &frd}, {"estpayind.csv", &est}, {"estpay.csv", NULL}};
    for (size_t i = 0; i < sizeof tables / sizeof tables[0]; i++) put_table(&out, tables[i].name, tables[i].t);
    free(res.p); free(a1.p); free(a2.p); free(a3.p); free(frd.p); free(est.p);
    *resultText = to_bstr(&out);
    return 0;
}
