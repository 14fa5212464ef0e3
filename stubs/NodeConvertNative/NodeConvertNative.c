/* Stand-in for the product's native note library NodeConvertNative.dll: a note (.nf) is a package of named files. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <dirent.h>
#include <sys/stat.h>
#include <iconv.h>

/* Package: "NFPK", then per file: uint32 name length, name, uint32 data length, data. */
typedef struct { uint32_t count; char **names; unsigned char **data; uint32_t *lengths; } Note;

static int put32(FILE *f, uint32_t v) { return fwrite(&v, 4, 1, f) == 1; }

static int add_file(FILE *out, const char *path, const char *name)
{
    FILE *in = fopen(path, "rb");
    if (!in) return 0;
    fseek(in, 0, SEEK_END);
    long len = ftell(in);
    fseek(in, 0, SEEK_SET);
    unsigned char *buf = malloc(len > 0 ? len : 1);
    int ok = fread(buf, 1, len, in) == (size_t)len;
    fclose(in);
    ok = ok && put32(out, strlen(name)) && fwrite(name, 1, strlen(name), out) == strlen(name)
        && put32(out, (uint32_t)len) && fwrite(buf, 1, len, out) == (size_t)len;
    free(buf);
    return ok;
}

/* Adds the files of dir (and its sub-folders, names joined by '/') under prefix. */
static int add_dir(FILE *out, const char *dir, const char *prefix)
{
    DIR *d = opendir(dir);
    struct dirent *e;
    if (!d) return 0;
    int ok = 1;
    while (ok && (e = readdir(d)) != NULL)
    {
        if (!strcmp(e->d_name, ".") || !strcmp(e->d_name, "..")) continue;
        char path[4096], name[4096];
        struct stat st;
        snprintf(path, sizeof path, "%s/%s", dir, e->d_name);
        snprintf(name, sizeof name, "%s%s", prefix, e->d_name);
        if (stat(path, &st) != 0) continue;
        if (S_ISDIR(st.st_mode))
        {
            strcat(name, "/");
            ok = add_dir(out, path, name);
        }
        else
            ok = add_file(out, path, name);
    }
    closedir(d);
    return ok;
}

void InitNotefileLib(const char *fileHead, uint32_t headLength, uint32_t timeOut)
{
}

/* Packs the files of folderPath into the note file filePath; 0 on success. */
int PacketDirToFile(const char *folderPath, const char *filePath)
{
    FILE *out = fopen(filePath, "wb");
    if (!out) return 1;
    int ok = fwrite("NFPK", 1, 4, out) == 4 && add_dir(out, folderPath, "");
    fclose(out);
    if (!ok) { remove(filePath); return 2; }
    return 0;
}

static void append(char **s, size_t *len, size_t *cap, const char *t, size_t n)
{
    if (*len + n + 1 > *cap) { *cap = (*len + n + 1) * 2; *s = realloc(*s, *cap); }
    memcpy(*s + *len, t, n);
    *len += n;
    (*s)[*len] = 0;
}

static void append_utf8(char **s, size_t *len, size_t *cap, long c)
{
    char b[4];
    if (c < 0) c += 65536;
    if (c < 0x80) { b[0] = (char)c; append(s, len, cap, b, 1); }
    else if (c < 0x800) { b[0] = 0xC0 | (c >> 6); b[1] = 0x80 | (c & 0x3F); append(s, len, cap, b, 2); }
    else { b[0] = 0xE0 | (c >> 12); b[1] = 0x80 | ((c >> 6) & 0x3F); b[2] = 0x80 | (c & 0x3F); append(s, len, cap, b, 3); }
}

/* One character of text into HTML: < > & escaped, line breaks (\'0B is the note's CR LF) as <br>. */
static void put_char(char **s, size_t *len, size_t *cap, char c)
{
    if (c == '<') append(s, len, cap, "&lt;", strlen("&lt;"));
    else if (c == '>') append(s, len, cap, "&gt;", strlen("&gt;"));
    else if (c == '&') append(s, len, cap, "&amp;", strlen("&amp;"));
    else if (c == '\n' || c == '\v') append(s, len, cap, "<br>", strlen("<br>"));
    else append(s, len, cap, &c, 1);
}

/* The text of an RTF note as HTML: groups of fonts, colours and '*' destinations dropped, \par and \line
   as line breaks, \uN as the character, \'hh runs as code page 936, other control words dropped; text that is no RTF is taken as it is. */
static char *rtf_to_html(const char *rtf, size_t n)
{
    size_t len = 0, cap = n * 2 + 256;
    char *html = malloc(cap);
    html[0] = 0;
    append(&html, &len, &cap, "<html><head><meta charset=\"utf-8\"></head><body><p>", strlen("<html><head><meta charset=\"utf-8\"></head><body><p>"));
    int isRtf = n > 5 && !strncmp(rtf, "{\\rtf", 5);
    int depth = 0, skipDepth = 0;
    for (size_t i = 0; i < n; i++)
    {
        char c = rtf[i];
        if (isRtf && c == '{') { depth++; if (!skipDepth && i + 2 < n && (!strncmp(rtf + i + 1, "\\fonttbl", 8) || !strncmp(rtf + i + 1, "\\colortbl", 9) || !strncmp(rtf + i + 1, "\\*", 2))) skipDepth = depth; continue; }
        if (isRtf && c == '}') { if (skipDepth == depth) skipDepth = 0; depth--; continue; }
        if (isRtf && c == '\\' && i + 1 < n)
        {
            char w[32]; int k = 0; i++;
            if (rtf[i] == '\\' || rtf[i] == '{' || rtf[i] == '}') { if (!skipDepth) append(&html, &len, &cap, rtf + i, 1); continue; }
            if (rtf[i] == '\'')
            {   /* consecutive \'hh bytes: code page 936 text, put in as UTF-8 */
                char *raw = malloc(n), *out = malloc(n * 2), *in = raw, *o = out; size_t k = 0, ol = n * 2;
                for (i--; i + 3 < n && rtf[i] == '\\' && rtf[i + 1] == '\''; i += 4) raw[k++] = (char)strtol((char[]){ rtf[i + 2], rtf[i + 3], 0 }, NULL, 16);
                i--;
                iconv_t cd = iconv_open("UTF-8", "CP936");
                iconv(cd, &in, &k, &o, &ol);
                iconv_close(cd);
                for (char *t = out; !skipDepth && t < o; t++) put_char(&html, &len, &cap, *t);
                free(raw); free(out);
                continue;
            }
            while (i < n && ((rtf[i] >= 'a' && rtf[i] <= 'z') || (rtf[i] >= 'A' && rtf[i] <= 'Z')) && k < 31) w[k++] = rtf[i++];
            w[k] = 0;
            char *end; long num = strtol(rtf + i, &end, 10);
            int hasNum = end != rtf + i;
            i = end - rtf;
            if (i < n && rtf[i] != ' ') i--;
            if (skipDepth) continue;
            if (!strcmp(w, "par") || !strcmp(w, "line")) append(&html, &len, &cap, "<br>", strlen("<br>"));
            else if (!strcmp(w, "u") && hasNum) append_utf8(&html, &len, &cap, num);
            continue;
        }
        if (skipDepth || (isRtf && (c == '\r' || c == '\n'))) continue;
        put_char(&html, &len, &cap, c);
    }
    append(&html, &len, &cap, "</p></body></html>", strlen("</p></body></html>"));
    return html;
}

/* Converts the note content (RTF) to a note file holding content.html; 0 on success. */
uint32_t Convert(const char *rtfData, uint32_t length, const char *destPath, uint32_t pathLength)
{
    size_t n = strlen(rtfData);
    char *html = rtf_to_html(rtfData, n);
    FILE *out = fopen(destPath, "wb");
    if (!out) { free(html); return 1; }
    const char *name = "content.html";
    int ok = fwrite("NFPK", 1, 4, out) == 4 && put32(out, strlen(name)) && fwrite(name, 1, strlen(name), out) == strlen(name)
        && put32(out, strlen(html)) && fwrite(html, 1, strlen(html), out) == strlen(html);
    fclose(out);
    free(html);
    return ok ? 0 : 2;
}

/* Reads the note file; (void*)-1 when it is no note file. */
void *OpenNoteFile(const char *filePath)
{
    FILE *in = fopen(filePath, "rb");
    char magic[4];
    if (!in) return (void *)-1;
    if (fread(magic, 1, 4, in) != 4 || memcmp(magic, "NFPK", 4)) { fclose(in); return (void *)-1; }
    Note *note = calloc(1, sizeof(Note));
    uint32_t nameLen, dataLen;
    while (fread(&nameLen, 4, 1, in) == 1)
    {
        char *name = malloc(nameLen + 1);
        if (fread(name, 1, nameLen, in) != nameLen || fread(&dataLen, 4, 1, in) != 1) { free(name); break; }
        name[nameLen] = 0;
        unsigned char *data = malloc(dataLen ? dataLen : 1);
        if (fread(data, 1, dataLen, in) != dataLen) { free(name); free(data); break; }
        note->names = realloc(note->names, (note->count + 1) * sizeof(char *));
        note->data = realloc(note->data, (note->count + 1) * sizeof(unsigned char *));
        note->lengths = realloc(note->lengths, (note->count + 1) * sizeof(uint32_t));
        note->names[note->count] = name;
        note->data[note->count] = data;
        note->lengths[note->count] = dataLen;
        note->count++;
    }
    fclose(in);
    return note;
}

/* The index of the inner file and its length; UINT32_MAX for both when the note has no such file. */
uint32_t FindNoteInnerFile(void *handle, const char *fileName, uint32_t *length)
{
    Note *note = handle;
    *length = UINT32_MAX;
    if (note == NULL || note == (void *)-1) return UINT32_MAX;
    for (uint32_t i = 0; i < note->count; i++)
        if (!strcmp(note->names[i], fileName)) { *length = note->lengths[i]; return i; }
    return UINT32_MAX;
}

/* Copies at most bufferSize bytes of the inner file into memBuffer; the count copied. */
uint32_t LoadNoteInnerFileData(void *handle, uint32_t fileIndex, void *memBuffer, uint32_t bufferSize)
{
    Note *note = handle;
    if (note == NULL || note == (void *)-1 || fileIndex >= note->count) return 0;
    uint32_t n = note->lengths[fileIndex] < bufferSize ? note->lengths[fileIndex] : bufferSize;
    memcpy(memBuffer, note->data[fileIndex], n);
    return n;
}

int CloseNoteFileHandle(void *handle)
{
    Note *note = handle;
    if (note == NULL || note == (void *)-1) return 0;
    for (uint32_t i = 0; i < note->count; i++) { free(note->names[i]); free(note->data[i]); }
    free(note->names); free(note->data); free(note->lengths); free(note);
    return 1;
}
