/* Stand-in for the Windows profile API of KERNEL32.DLL that IniFile.cs imports
   (GetPrivateProfileStringW, WritePrivateProfileStringW), mapped by a dllmap under Mono.
   Strings are UTF-16 as Mono marshals CharSet.Unicode; ini files are read as UTF-8 (UTF-8 BOM or
   UTF-16LE with BOM accepted) and written as UTF-8; '\' is accepted as a path separator.
   Section and key names match case-insensitively (ASCII), first match wins. */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef uint16_t WCHAR;

/* One line of the file: kind '[' is a section header, '=' a key=value line, 0 anything else. */
struct line { const char *p; size_t len, full; const char *name, *val; size_t nlen, vlen; char kind; };

struct profile { char *text; size_t size; struct line *l; size_t n; };

/* UTF-16 (n units, or up to the terminator when n is -1) to a malloc'd UTF-8 string; NULL stays NULL. */
static char *utf8(const WCHAR *s, size_t n)
{
	char *r, *q;
	size_t i;
	if (!s)
		return NULL;
	if (n == (size_t)-1)
		for (n = 0; s[n]; n++);
	q = r = malloc(n * 3 + 1);
	for (i = 0; i < n; i++) {
		uint32_t c = s[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
		if (c < 0x80)
			*q++ = c;
		else if (c < 0x800) {
			*q++ = 0xC0 | c >> 6;
			*q++ = 0x80 | (c & 0x3F);
		} else if (c < 0x10000) {
			*q++ = 0xE0 | c >> 12;
			*q++ = 0x80 | (c >> 6 & 0x3F);
			*q++ = 0x80 | (c & 0x3F);
		} else {
			*q++ = 0xF0 | c >> 18;
			*q++ = 0x80 | (c >> 12 & 0x3F);
			*q++ = 0x80 | (c >> 6 & 0x3F);
			*q++ = 0x80 | (c & 0x3F);
		}
	}
	*q = 0;
	return r;
}

/* Decodes n bytes of UTF-8 into buf, writing at most room units; returns the units the whole text takes. */
static size_t put(WCHAR *buf, size_t room, const char *s, size_t n)
{
	const unsigned char *p = (const unsigned char *)s, *e = p + n;
	size_t k = 0;
	while (p < e) {
		uint32_t c = *p++;
		int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
		if (more)
			c &= 0x3F >> more;
		while (more-- > 0 && p < e)
			c = c << 6 | (*p++ & 0x3F);
		if (c >= 0x10000) {
			if (k < room)
				buf[k] = 0xD800 + ((c - 0x10000) >> 10);
			k++;
			c = 0xDC00 + (c & 0x3FF);
		}
		if (k < room)
			buf[k] = c;
		k++;
	}
	return k;
}

static void trim(const char **p, const char **e)
{
	while (*p < *e && (**p == ' ' || **p == '\t' || **p == '\r'))
		(*p)++;
	while (*e > *p && ((*e)[-1] == ' ' || (*e)[-1] == '\t' || (*e)[-1] == '\r'))
		(*e)--;
}

/* Reads and splits the file; a missing file gives an empty profile. */
static int load(struct profile *pr, const char *path)
{
	FILE *f = fopen(path, "rb");
	unsigned char *b;
	size_t i, n = 0;
	memset(pr, 0, sizeof *pr);
	if (f) {
		fseek(f, 0, SEEK_END);
		n = ftell(f);
		fseek(f, 0, SEEK_SET);
	}
	b = malloc(n + 1);
	if (f) {
		n = fread(b, 1, n, f);
		fclose(f);
	}
	b[n] = 0;
	if (n >= 2 && b[0] == 0xFF && b[1] == 0xFE) {
		WCHAR *w = malloc(n);
		for (i = 0; i < (n - 2) / 2; i++)
			w[i] = b[2 + 2 * i] | b[3 + 2 * i] << 8;
		free(b);
		b = (unsigned char *)utf8(w, (n - 2) / 2);
		free(w);
		n = strlen((char *)b);
	} else if (n >= 3 && !memcmp(b, "\xEF\xBB\xBF", 3))
		memmove(b, b + 3, (n -= 3) + 1);
	pr->text = (char *)b;
	pr->size = n;
	pr->l = malloc((n + 1) * sizeof *pr->l);
	for (i = 0; i < n; pr->n++) {
		struct line *l = &pr->l[pr->n];
		const char *p = pr->text + i, *nl = memchr(p, '\n', n - i), *e;
		l->p = p;
		l->full = nl ? (size_t)(nl - p) + 1 : n - i;
		l->len = nl ? (size_t)(nl - p) : n - i;
		i += l->full;
		e = p + l->len;
		trim(&p, &e);
		l->kind = 0;
		if (p < e && *p == '[') {
			const char *c = memchr(p, ']', e - p);
			l->name = p + 1;
			e = c ? c : e;
			trim(&l->name, &e);
			l->nlen = e - l->name;
			l->kind = '[';
		} else if (p < e && *p != ';' && (l->val = memchr(p, '=', e - p))) {
			const char *ne = l->val++;
			trim(&p, &ne);
			trim(&l->val, &e);
			l->name = p;
			l->nlen = ne - p;
			l->vlen = e - l->val;
			l->kind = '=';
		}
	}
	return f != NULL;
}

static int eq(const struct line *l, const char *s)
{
	return l->nlen == strlen(s) && !strncasecmp(l->name, s, l->nlen);
}

/* Index of the first header of section app (or n), and the end of that section in *end. */
static size_t section(const struct profile *pr, const char *app, size_t *end)
{
	size_t h, i;
	for (h = 0; h < pr->n && !(pr->l[h].kind == '[' && eq(&pr->l[h], app)); h++);
	for (i = h + 1; i < pr->n && pr->l[i].kind != '['; i++);
	*end = i < pr->n ? i : pr->n;
	return h;
}

static char *path(const WCHAR *file)
{
	char *s = utf8(file, -1), *c;
	for (c = s; c && *c; c++)
		if (*c == '\\')
			*c = '/';
	return s;
}

uint32_t GetPrivateProfileStringW(const WCHAR *app, const WCHAR *key, const WCHAR *def,
	WCHAR *buf, uint32_t size, const WCHAR *file)
{
	struct profile pr;
	char *a, *k, *d, *f;
	const char *v;
	size_t i, from = 0, to, pos = 0, room, w, vlen;
	uint32_t ret;
	if (!buf || !size)
		return 0;
	if (size < 2) {
		buf[0] = 0;
		return 0;
	}
	a = utf8(app, -1), k = utf8(key, -1), d = utf8(def, -1), f = path(file);
	v = d ? d : "";
	vlen = strlen(v);
	load(&pr, f ? f : "");
	to = pr.n;
	if (a)
		from = section(&pr, a, &to) + 1;
	if (!a || !k) {
		/* names of all sections or of the keys of one: each ended by '\0', the list by another */
		for (i = from; i < to; i++) {
			if (pr.l[i].kind != (a ? '=' : '[') || !pr.l[i].nlen)
				continue;
			room = pos + 2 <= size ? size - 2 - pos : 0;
			w = put(buf + pos, room, pr.l[i].name, pr.l[i].nlen);
			if (w > room) {
				buf[size - 2] = buf[size - 1] = 0;
				ret = size - 2;
				goto done;
			}
			buf[pos + w] = 0;
			pos += w + 1;
		}
		buf[pos] = 0;
		ret = pos;
		if (pos || !a)
			goto done;
	} else {
		for (i = from; i < to; i++)
			if (pr.l[i].kind == '=' && eq(&pr.l[i], k)) {
				v = pr.l[i].val;
				vlen = pr.l[i].vlen;
				break;
			}
	}
	/* the value, or the default when the key (or a listed section) is missing */
	w = put(buf, size - 1, v, vlen);
	ret = w < size - 1 ? w : size - 1;
	buf[ret] = 0;
done:
	free(pr.text);
	free(pr.l);
	free(a);
	free(k);
	free(d);
	free(f);
	return ret;
}

int WritePrivateProfileStringW(const WCHAR *app, const WCHAR *key, const WCHAR *value, const WCHAR *file)
{
	struct profile pr;
	char *a = utf8(app, -1), *k = utf8(key, -1), *v = utf8(value, -1), *f = path(file);
	const char *eol;
	size_t h, end, i, j, skip = 0, skipto = 0, at;
	int ok = 1;
	FILE *o;
	if (!a || !f) {
		ok = 0;
		goto done;
	}
	load(&pr, f);
	eol = memmem(pr.text, pr.size, "\r\n", 2) ? "\r\n" : "\n";
	h = section(&pr, a, &end);
	for (j = h + 1; k && j < end && !(pr.l[j].kind == '=' && eq(&pr.l[j], k)); j++);
	at = pr.n;
	if (!k) {
		/* drop the whole section */
		if (h == pr.n)
			goto done;
		skip = h;
		skipto = end;
	} else if (!v) {
		/* drop the key */
		if (j >= end)
			goto done;
		skip = j;
		skipto = j + 1;
	} else if (j < end) {
		/* replace the key's line, keeping the name as the file spells it */
		at = skip = j;
		skipto = j + 1;
	} else if (h < pr.n) {
		/* add the key after the last non-blank line of the section */
		for (at = i = h + 1; i < end; i++) {
			const char *p = pr.l[i].p, *e = p + pr.l[i].len;
			trim(&p, &e);
			if (p < e)
				at = i + 1;
		}
	}
	o = fopen(f, "wb");
	if (!o) {
		ok = 0;
		goto done;
	}
	for (i = 0; i <= pr.n; i++) {
		if (i == at && k && v) {
			if (h == pr.n)
				fprintf(o, "[%s]%s", a, eol);
			if (j < end)
				fprintf(o, "%.*s=%s%s", (int)pr.l[j].nlen, pr.l[j].name, v, eol);
			else
				fprintf(o, "%s=%s%s", k, v, eol);
		}
		if (i == pr.n || (i >= skip && i < skipto))
			continue;
		fwrite(pr.l[i].p, 1, pr.l[i].full, o);
		if (pr.l[i].full == pr.l[i].len)
			fputs(eol, o);
	}
	ok = !fclose(o);
done:
	if (a && f) {
		free(pr.text);
		free(pr.l);
	}
	free(a);
	free(k);
	free(v);
	free(f);
	return ok;
}
