/* Shared helpers for the plain stand-ins of the native calculation engines (QUAMERAGetData.dll,
 * INPenalty.dll, INCalc.dll), which can't be had: reading marshalled struct arrays by offset,
 * yyyyMMdd date arithmetic, and handing result text back as a BSTR the way Mono frees it. */
#ifndef STUB_COMMON_H
#define STUB_COMMON_H
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

/* A field of the i-th entry of a marshalled array whose entries are `size` bytes long. */
static inline int I4(const void *base, int size, int i, int off) {
    int v; memcpy(&v, (const char *)base + (size_t)size * i + off, 4); return v;
}
static inline double R8(const void *base, int size, int i, int off) {
    double v; memcpy(&v, (const char *)base + (size_t)size * i + off, 8); return v;
}
static inline const char *STR(const void *base, int size, int i, int off) {
    return (const char *)base + (size_t)size * i + off;
}
/* Entries before the trailing default one, whose key field is 0. */
static inline int COUNT(const void *base, int size, int keyOff) {
    int n = 0;
    if (!base) return 0;
    while (I4(base, size, n, keyOff) != 0) n++;
    return n;
}

/* Growing text buffer for the result tables. */
typedef struct { char *p; size_t len, cap; } Text;
static inline void put(Text *t, const char *fmt, ...) {
    va_list ap; va_start(ap, fmt);
    va_list ap2; va_copy(ap2, ap);
    int n = vsnprintf(NULL, 0, fmt, ap);
    va_end(ap);
    if (t->len + n + 1 > t->cap) {
        t->cap = (t->len + n + 1) * 2;
        t->p = realloc(t->p, t->cap);
    }
    vsnprintf(t->p + t->len, n + 1, fmt, ap2);
    va_end(ap2);
    t->len += n;
}
/* One named result table: its start tag, its rows (none when rows is NULL or empty), its end tag. */
static inline void put_table(Text *out, const char *name, const Text *rows) {
    put(out, "@|~%s\r\n", name);
    if (rows && rows->len) put(out, "%s", rows->p);
    put(out, "~@|%s\r\n", name);
}

/* A BSTR as Mono reads and frees it: a 4-byte byte length, then UTF-16 text, from malloc. */
static inline void *to_bstr(Text *t) {
    size_t n = t->len;
    unsigned char *mem = malloc(4 + n * 2 + 2);
    uint32_t bytes = (uint32_t)(n * 2);
    memcpy(mem, &bytes, 4);
    uint16_t *w = (uint16_t *)(mem + 4);
    for (size_t i = 0; i < n; i++) w[i] = (unsigned char)t->p[i];
    w[n] = 0;
    free(t->p);
    return mem + 4;
}

/* An amount rounded to whole cents, halves away from zero. */
static inline double cents(double v) { return (double)(long long)(v * 100 + (v >= 0 ? 0.5 : -0.5)) / 100; }

/* yyyyMMdd dates. */
static inline long day_number(int ymd) {
    int y = ymd / 10000, m = ymd / 100 % 100, d = ymd % 100;
    y -= m <= 2;
    long era = (y >= 0 ? y : y - 399) / 400;
    long yoe = y - era * 400;
    long doy = (153 * (m + (m > 2 ? -3 : 9)) + 2) / 5 + d - 1;
    return era * 146097 + yoe * 365 + yoe / 4 - yoe / 100 + doy;
}
static inline int from_day_number(long z) {
    long era = (z >= 0 ? z : z - 146096) / 146097;
    long doe = z - era * 146097;
    long yoe = (doe - doe / 1460 + doe / 36524 - doe / 146096) / 365;
    long y = yoe + era * 400, doy = doe - (365 * yoe + yoe / 4 - yoe / 100);
    long mp = (5 * doy + 2) / 153, d = doy - (153 * mp + 2) / 5 + 1;
    long m = mp + (mp < 10 ? 3 : -9);
    return (int)((y + (m <= 2)) * 10000 + m * 100 + d);
}
static inline int add_days(int ymd, long days) { return from_day_number(day_number(ymd) + days); }
static inline int add_months(int ymd, int months) {
    int y = ymd / 10000, m = ymd / 100 % 100 - 1 + months, d = ymd % 100;
    y += m / 12; m %= 12;
    if (m < 0) { m += 12; y--; }
    static const int len[] = {31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31};
    int max = len[m] + (m == 1 && ((y % 4 == 0 && y % 100 != 0) || y % 400 == 0));
    return y * 10000 + (m + 1) * 100 + (d > max ? max : d);
}
/* The part of the days from start up to end that falls in the period first..last (both inclusive);
 * 0 when there is none. */
static inline int overlap(int start, int end, int first, int last, int *from, int *to) {
    int after = add_days(last, 1);
    *from = start > first ? start : first;
    *to = end < after ? end : after;
    return *to > *from;
}
/* Months or part months from start to end. */
static inline int months_or_part(int start, int end) {
    int n = 0;
    if (start <= 0 || end <= start) return 0;
    while (add_months(start, n) < end) n++;
    return n;
}
#endif
