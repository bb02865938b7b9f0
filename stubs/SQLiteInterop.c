/*
 * Stand-in for SQLite.Interop, the native half of System.Data.SQLite 1.0.115.5 (the ADO.NET engine under
 * System.Data.SQLite.Linq, the Entity Framework 4 provider that runs the DLX model over SQLite). Its NuGet package
 * (Stub.System.Data.SQLite.Core.NetStandard) ships SQLite.Interop builds for x86/x64 only; on other machines (here
 * linux-arm64) the build compiles this file into SQLite.Interop.dll over the served native SQLite (libe_sqlite3.so of
 * SQLitePCLRaw.lib.e_sqlite3). The managed provider imports SQLite's functions under hashed entry names: each is
 * exported here under that name and passes the call to SQLite; the provider's *_interop helpers hand back a text
 * together with its length, as SQLite.Interop does. The extras that nothing here uses (virtual tables, sessions,
 * collation sequences of a function's context, index cursors) answer SQLITE_ERROR or nothing. Of SQLite.Interop's
 * extension functions it registers the ones that the Entity Framework provider's SQL calls: CHARINDEX (Contains,
 * IndexOf, StartsWith of a LINQ query) and LAST_ROWS_AFFECTED (the check of each row an insert or update saves).
 */
#include <string.h>

#define EXPORT __attribute__((visibility("default")))
#define SQLITE_OK 0
#define SQLITE_ERROR 1

void* sqlite3_aggregate_context(void*, int);
int sqlite3_aggregate_count(void*);
void* sqlite3_backup_init(void*, const void*, void*, const void*);
int sqlite3_backup_pagecount(void*);
int sqlite3_backup_remaining(void*);
int sqlite3_backup_step(void*, int);
int sqlite3_bind_blob(void*, int, const void*, int, void*);
int sqlite3_bind_double(void*, int, double);
int sqlite3_bind_int(void*, int, int);
int sqlite3_bind_int64(void*, int, long long);
int sqlite3_bind_null(void*, int);
int sqlite3_bind_parameter_count(void*);
int sqlite3_bind_parameter_index(void*, const void*);
int sqlite3_bind_text(void*, int, const void*, int, void*);
int sqlite3_bind_text16(void*, int, const void*, int, void*);
int sqlite3_blob_bytes(void*);
int sqlite3_blob_close(void*);
int sqlite3_blob_open(void*, const void*, const void*, const void*, long long, int, void**);
int sqlite3_blob_read(void*, const void*, int, int);
int sqlite3_blob_reopen(void*, long long);
int sqlite3_blob_write(void*, const void*, int, int);
void sqlite3_busy_handler(void*, void*, void*);
int sqlite3_busy_timeout(void*, int);
int sqlite3_changes(void*);
int sqlite3_clear_bindings(void*);
void* sqlite3_column_blob(void*, int);
int sqlite3_column_bytes(void*, int);
int sqlite3_column_bytes16(void*, int);
int sqlite3_column_count(void*);
double sqlite3_column_double(void*, int);
int sqlite3_column_int(void*, int);
long long sqlite3_column_int64(void*, int);
int sqlite3_column_type(void*, int);
void* sqlite3_commit_hook(void*, void*, void*);
void* sqlite3_compileoption_get(int);
int sqlite3_compileoption_used(void*);
int sqlite3_config(int, ...);
int sqlite3_create_collation(void*, const void*, int, void*, void*);
int sqlite3_db_config(void*, int, ...);
void* sqlite3_db_filename(void*, void*);
void* sqlite3_db_handle(void*);
int sqlite3_db_readonly(void*, void*);
int sqlite3_db_release_memory(void*);
int sqlite3_db_status(void*, int, int*, int*, int);
int sqlite3_declare_vtab(void*, void*);
int sqlite3_enable_load_extension(void*, int);
int sqlite3_enable_shared_cache(int);
int sqlite3_errcode(void*);
void* sqlite3_errstr(int);
int sqlite3_exec(void*, const void*, void*, void*, void**);
int sqlite3_extended_errcode(void*);
int sqlite3_extended_result_codes(void*, int);
int sqlite3_file_control(void*, const void*, int, void*);
void sqlite3_free(void*);
int sqlite3_get_autocommit(void*);
void sqlite3_interrupt(void*);
int sqlite3_key(void*, const void*, int);
long long sqlite3_last_insert_rowid(void*);
void* sqlite3_libversion(void);
int sqlite3_libversion_number(void);
int sqlite3_limit(void*, int, int);
int sqlite3_load_extension(void*, const void*, const void*, void**);
void sqlite3_log(int, const void*);
void* sqlite3_malloc(int);
void* sqlite3_malloc64(unsigned long long);
long long sqlite3_memory_highwater(int);
long long sqlite3_memory_used(void);
void* sqlite3_mprintf(void*, ...);
unsigned long long sqlite3_msize(void*);
void* sqlite3_next_stmt(void*, void*);
int sqlite3_overload_function(void*, void*, int);
void sqlite3_progress_handler(void*, int, void*, void*);
void* sqlite3_realloc(void*, int);
void* sqlite3_realloc64(void*, unsigned long long);
int sqlite3_rekey(void*, const void*, int);
int sqlite3_release_memory(int);
void sqlite3_result_blob(void*, const void*, int, void*);
void sqlite3_result_double(void*, double);
void sqlite3_result_error(void*, const void*, int);
void sqlite3_result_error16(void*, const void*, int);
void sqlite3_result_error_code(void*, int);
void sqlite3_result_error_nomem(void*);
void sqlite3_result_error_toobig(void*);
void sqlite3_result_int(void*, int);
void sqlite3_result_int64(void*, long long);
void sqlite3_result_null(void*);
void sqlite3_result_text(void*, const void*, int, void*);
void sqlite3_result_text16(void*, const void*, int, void*);
void sqlite3_result_value(void*, void*);
void sqlite3_result_zeroblob(void*, int);
void* sqlite3_rollback_hook(void*, void*, void*);
void* sqlite3_set_authorizer(void*, void*, void*);
int sqlite3_shutdown(void);
void* sqlite3_sourceid(void);
int sqlite3_step(void*);
int sqlite3_stmt_readonly(void*);
void* sqlite3_trace(void*, void*, void*);
void* sqlite3_trace_v2(void*, int, void*, void*);
void* sqlite3_update_hook(void*, void*, void*);
void* sqlite3_value_blob(void*);
int sqlite3_value_bytes(void*);
int sqlite3_value_bytes16(void*);
double sqlite3_value_double(void*);
int sqlite3_value_int(void*);
long long sqlite3_value_int64(void*);
int sqlite3_value_type(void*);
const char* sqlite3_bind_parameter_name(void*, int);
const char* sqlite3_column_database_name(void*, int);
const void* sqlite3_column_database_name16(void*, int);
const char* sqlite3_column_decltype(void*, int);
const void* sqlite3_column_decltype16(void*, int);
const char* sqlite3_column_name(void*, int);
const void* sqlite3_column_name16(void*, int);
const char* sqlite3_column_origin_name(void*, int);
const void* sqlite3_column_origin_name16(void*, int);
const char* sqlite3_column_table_name(void*, int);
const void* sqlite3_column_table_name16(void*, int);
const unsigned char* sqlite3_column_text(void*, int);
const void* sqlite3_column_text16(void*, int);
const char* sqlite3_errmsg(void*);
int sqlite3_prepare_v2(void*, const char*, int, void**, const char**);
int sqlite3_table_column_metadata(void*, const char*, const char*, const char*, const char**, const char**, int*, int*, int*);
const unsigned char* sqlite3_value_text(void*);
const void* sqlite3_value_text16(void*);
int sqlite3_close_v2(void*);
int sqlite3_create_function(void*, const char*, int, int, void*, void*, void*, void*);
int sqlite3_finalize(void*);
int sqlite3_reset(void*);
int sqlite3_backup_finish(void*);
int sqlite3_open_v2(const char*, void**, int, const char*);

int sqlite3_value_int(void*);
void sqlite3_result_int(void*, int);
void* sqlite3_context_db_handle(void*);

/* the number of the UTF-8 character at byte i of z */
static int utf8_chars(const unsigned char* z, int bytes)
{
    int n = 0, i;
    for (i = 0; i < bytes && z[i]; i++) if ((z[i] & 0xC0) != 0x80) n++;
    return n;
}

/* CHARINDEX(needle, haystack[, start]): the 1-based character position of needle in haystack from start on; 0 when absent */
static void charindex_function(void* context, int argc, void** argv)
{
    const unsigned char* needle = sqlite3_value_text(argv[0]);
    const unsigned char* haystack;
    const unsigned char* found;
    int start = 0, i = 0;
    if (needle == 0) return;
    haystack = sqlite3_value_text(argv[1]);
    if (haystack == 0) return;
    if (argc == 3) { start = sqlite3_value_int(argv[2]) - 1; if (start < 0) start = 0; }
    while (haystack[i] && utf8_chars(haystack, i) < start) i++;
    found = (const unsigned char*)strstr((const char*)haystack + i, (const char*)needle);
    sqlite3_result_int(context, found ? utf8_chars(haystack, (int)(found - haystack)) + 1 : 0);
}

/* LAST_ROWS_AFFECTED(): the rows that the connection's last statement changed */
static void last_rows_affected_function(void* context, int argc, void** argv)
{
    sqlite3_result_int(context, sqlite3_changes(sqlite3_context_db_handle(context)));
}

static int register_functions(void* db)
{
    return sqlite3_create_function(db, "charindex", 2, 1, 0, (void*)charindex_function, 0, 0) == SQLITE_OK
        && sqlite3_create_function(db, "charindex", 3, 1, 0, (void*)charindex_function, 0, 0) == SQLITE_OK
        ? sqlite3_create_function(db, "last_rows_affected", 0, 1, 0, (void*)last_rows_affected_function, 0, 0) : SQLITE_ERROR;
}

static int utf8_length(const char* p) { return p ? (int)strlen(p) : 0; }
static int utf16_bytes(const void* p)
{
    const unsigned short* s = (const unsigned short*)p;
    int n = 0;
    if (!s) return 0;
    while (s[n]) n++;
    return n * 2;
}

EXPORT void* SI79f6c64948ab63d2(void* a0, int a1) { return sqlite3_aggregate_context(a0, a1); } /* sqlite3_aggregate_context */
EXPORT int SI12a7c0808f3f99f2(void* a0) { return sqlite3_aggregate_count(a0); } /* sqlite3_aggregate_count */
EXPORT void* SI83d1cf4976f57337(void* a0, const void* a1, void* a2, const void* a3) { return sqlite3_backup_init(a0, a1, a2, a3); } /* sqlite3_backup_init */
EXPORT int SI9cb7692f61998485(void* a0) { return sqlite3_backup_pagecount(a0); } /* sqlite3_backup_pagecount */
EXPORT int SIa2a6050a8dbd3b7a(void* a0) { return sqlite3_backup_remaining(a0); } /* sqlite3_backup_remaining */
EXPORT int SI8d676d5954c732bc(void* a0, int a1) { return sqlite3_backup_step(a0, a1); } /* sqlite3_backup_step */
EXPORT int SId6deafdcc0c75049(void* a0, int a1, const void* a2, int a3, void* a4) { return sqlite3_bind_blob(a0, a1, a2, a3, a4); } /* sqlite3_bind_blob */
EXPORT int SI5b7374ef2d63d8eb(void* a0, int a1, double a2) { return sqlite3_bind_double(a0, a1, a2); } /* sqlite3_bind_double */
EXPORT int SIde347320a2d725fa(void* a0, int a1, int a2) { return sqlite3_bind_int(a0, a1, a2); } /* sqlite3_bind_int */
EXPORT int SI46481015c7f49c68(void* a0, int a1, long long a2) { return sqlite3_bind_int64(a0, a1, a2); } /* sqlite3_bind_int64 */
EXPORT int SIa618e7f1e95b5c32(void* a0, int a1) { return sqlite3_bind_null(a0, a1); } /* sqlite3_bind_null */
EXPORT int SI31a566678d8c54ab(void* a0) { return sqlite3_bind_parameter_count(a0); } /* sqlite3_bind_parameter_count */
EXPORT int SIb3f045f05d2d1b0e(void* a0, const void* a1) { return sqlite3_bind_parameter_index(a0, a1); } /* sqlite3_bind_parameter_index */
EXPORT int SI2bc16556d60ccfcd(void* a0, int a1, const void* a2, int a3, void* a4) { return sqlite3_bind_text(a0, a1, a2, a3, a4); } /* sqlite3_bind_text */
EXPORT int SI462a496f3247faf2(void* a0, int a1, const void* a2, int a3, void* a4) { return sqlite3_bind_text16(a0, a1, a2, a3, a4); } /* sqlite3_bind_text16 */
EXPORT int SIc28b5d2d1f102994(void* a0) { return sqlite3_blob_bytes(a0); } /* sqlite3_blob_bytes */
EXPORT int SI00f2097672333949(void* a0) { return sqlite3_blob_close(a0); } /* sqlite3_blob_close */
EXPORT int SI327cfc7a6b1fd1fb(void* a0, const void* a1, const void* a2, const void* a3, long long a4, int a5, void** a6) { return sqlite3_blob_open(a0, a1, a2, a3, a4, a5, a6); } /* sqlite3_blob_open */
EXPORT int SIe25e8f29ef2a78eb(void* a0, const void* a1, int a2, int a3) { return sqlite3_blob_read(a0, a1, a2, a3); } /* sqlite3_blob_read */
EXPORT int SI1ae480d1861ed022(void* a0, long long a1) { return sqlite3_blob_reopen(a0, a1); } /* sqlite3_blob_reopen */
EXPORT int SI674c3bc07fc17979(void* a0, const void* a1, int a2, int a3) { return sqlite3_blob_write(a0, a1, a2, a3); } /* sqlite3_blob_write */
EXPORT void SI4ceb9ee614df7639(void* a0, void* a1, void* a2) { sqlite3_busy_handler(a0, a1, a2); } /* sqlite3_busy_handler */
EXPORT int SI8e33e5864c547f3f(void* a0, int a1) { return sqlite3_busy_timeout(a0, a1); } /* sqlite3_busy_timeout */
EXPORT int SIf216ef3874529d42(void* a0) { return sqlite3_changes(a0); } /* sqlite3_changes */
EXPORT int SIa3401e98cbad673e(void* a0) { return sqlite3_clear_bindings(a0); } /* sqlite3_clear_bindings */
EXPORT void* SIbc9b0b73a965892b(void* a0, int a1) { return sqlite3_column_blob(a0, a1); } /* sqlite3_column_blob */
EXPORT int SId99ac2a61d035e11(void* a0, int a1) { return sqlite3_column_bytes(a0, a1); } /* sqlite3_column_bytes */
EXPORT int SI989b754accd7cddf(void* a0, int a1) { return sqlite3_column_bytes16(a0, a1); } /* sqlite3_column_bytes16 */
EXPORT int SIf8ee6276be88ce12(void* a0) { return sqlite3_column_count(a0); } /* sqlite3_column_count */
EXPORT double SIa3f7b31190ce0815(void* a0, int a1) { return sqlite3_column_double(a0, a1); } /* sqlite3_column_double */
EXPORT int SIbff6307869d58daf(void* a0, int a1) { return sqlite3_column_int(a0, a1); } /* sqlite3_column_int */
EXPORT long long SIf8364af380546f2d(void* a0, int a1) { return sqlite3_column_int64(a0, a1); } /* sqlite3_column_int64 */
EXPORT int SI4983499b64278231(void* a0, int a1) { return sqlite3_column_type(a0, a1); } /* sqlite3_column_type */
EXPORT void* SIfd52d1389825aac4(void* a0, void* a1, void* a2) { return sqlite3_commit_hook(a0, a1, a2); } /* sqlite3_commit_hook */
EXPORT void* SIc3b0ae4f7a27b7a8(int a0) { return sqlite3_compileoption_get(a0); } /* sqlite3_compileoption_get */
EXPORT int SIa26b8e5116b7d93b(void* a0) { return sqlite3_compileoption_used(a0); } /* sqlite3_compileoption_used */
EXPORT int SIa069da76968b7553(int a0, void* a1, void* a2) { return sqlite3_config(a0, a1, a2); } /* sqlite3_config_log */
EXPORT int SIf86df75514f4442f(void* a0, const void* a1, int a2, void* a3, void* a4) { return sqlite3_create_collation(a0, a1, a2, a3, a4); } /* sqlite3_create_collation */
EXPORT int SIf4199c70bfb81a15(void* a0, int a1, void* a2, int a3, int a4) { return sqlite3_db_config(a0, a1, a2, a3, a4); } /* sqlite3_db_config_intptr_two_ints */
EXPORT void* SI61a330d2e855b61b(void* a0, void* a1) { return sqlite3_db_filename(a0, a1); } /* sqlite3_db_filename */
EXPORT void* SI7f41c842e0d89557(void* a0) { return sqlite3_db_handle(a0); } /* sqlite3_db_handle */
EXPORT int SI989b06a5a9b937fe(void* a0, void* a1) { return sqlite3_db_readonly(a0, a1); } /* sqlite3_db_readonly */
EXPORT int SIe68a75d48671c8a5(void* a0) { return sqlite3_db_release_memory(a0); } /* sqlite3_db_release_memory */
EXPORT int SI066df4a47deb7b95(void* a0, int a1, int* a2, int* a3, int a4) { return sqlite3_db_status(a0, a1, a2, a3, a4); } /* sqlite3_db_status */
EXPORT int SIfdb97bb7d9d0d622(void* a0, void* a1) { return sqlite3_declare_vtab(a0, a1); } /* sqlite3_declare_vtab */
EXPORT int SI87a11c29fe1dc17b(void* a0, int a1) { return sqlite3_enable_load_extension(a0, a1); } /* sqlite3_enable_load_extension */
EXPORT int SI768767362ea03a94(int a0) { return sqlite3_enable_shared_cache(a0); } /* sqlite3_enable_shared_cache */
EXPORT int SI45d842f2d2322061(void* a0) { return sqlite3_errcode(a0); } /* sqlite3_errcode */
EXPORT void* SIdfd4d81e1791b463(int a0) { return sqlite3_errstr(a0); } /* sqlite3_errstr */
EXPORT int SIdba35b6dcb77d463(void* a0, const void* a1, void* a2, void* a3, void** a4) { return sqlite3_exec(a0, a1, a2, a3, a4); } /* sqlite3_exec */
EXPORT int SI03ee1370ff2172fd(void* a0) { return sqlite3_extended_errcode(a0); } /* sqlite3_extended_errcode */
EXPORT int SI07646c0ac405baf1(void* a0, int a1) { return sqlite3_extended_result_codes(a0, a1); } /* sqlite3_extended_result_codes */
EXPORT int SIb6d52d8cb2f1045a(void* a0, const void* a1, int a2, void* a3) { return sqlite3_file_control(a0, a1, a2, a3); } /* sqlite3_file_control */
EXPORT void SIfc350ae509dc2b53(void* a0) { sqlite3_free(a0); } /* sqlite3_free */
EXPORT int SI3d45b939740dff51(void* a0) { return sqlite3_get_autocommit(a0); } /* sqlite3_get_autocommit */
EXPORT void SI3723ba2973e3b57b(void* a0) { sqlite3_interrupt(a0); } /* sqlite3_interrupt */
EXPORT int SIcbf931747ce28d75(void* a0, const void* a1, int a2) { return sqlite3_key(a0, a1, a2); } /* sqlite3_key */
EXPORT long long SI3f596ca698b243fc(void* a0) { return sqlite3_last_insert_rowid(a0); } /* sqlite3_last_insert_rowid */
EXPORT void* SI32b0162a49ae8729(void) { return sqlite3_libversion(); } /* sqlite3_libversion */
EXPORT int SI00b5de0dbe05adc8(void) { return sqlite3_libversion_number(); } /* sqlite3_libversion_number */
EXPORT int SI0e7c9abcb195c68c(void* a0, int a1, int a2) { return sqlite3_limit(a0, a1, a2); } /* sqlite3_limit */
EXPORT int SIdc2e4e1ccfa9a043(void* a0, const void* a1, const void* a2, void** a3) { return sqlite3_load_extension(a0, a1, a2, a3); } /* sqlite3_load_extension */
EXPORT void SI950480ab972e108d(int a0, const void* a1) { sqlite3_log(a0, a1); } /* sqlite3_log */
EXPORT void* SIf8a71e249d9c661f(int a0) { return sqlite3_malloc(a0); } /* sqlite3_malloc */
EXPORT void* SI6e539204336d5b4b(unsigned long long a0) { return sqlite3_malloc64(a0); } /* sqlite3_malloc64 */
EXPORT long long SI919f742193b92a4b(int a0) { return sqlite3_memory_highwater(a0); } /* sqlite3_memory_highwater */
EXPORT long long SIc001296960f3e921(void) { return sqlite3_memory_used(); } /* sqlite3_memory_used */
EXPORT void* SI1c7a7970970b9619(void* a0) { return sqlite3_mprintf(a0); } /* sqlite3_mprintf */
EXPORT unsigned long long SI8a3a9f59ab5f24ee(void* a0) { return sqlite3_msize(a0); } /* sqlite3_msize */
EXPORT void* SIae9562605f0b7c06(void* a0, void* a1) { return sqlite3_next_stmt(a0, a1); } /* sqlite3_next_stmt */
EXPORT int SI70e4ec628dd7e188(void* a0, void* a1, int a2) { return sqlite3_overload_function(a0, a1, a2); } /* sqlite3_overload_function */
EXPORT void SI0a8f1a0337a9feb7(void* a0, int a1, void* a2, void* a3) { sqlite3_progress_handler(a0, a1, a2, a3); } /* sqlite3_progress_handler */
EXPORT void* SI19b2677a019ab7ab(void* a0, int a1) { return sqlite3_realloc(a0, a1); } /* sqlite3_realloc */
EXPORT void* SI4bf5a93645714882(void* a0, unsigned long long a1) { return sqlite3_realloc64(a0, a1); } /* sqlite3_realloc64 */
EXPORT int SI36ddf861177da59c(void* a0, const void* a1, int a2) { return sqlite3_rekey(a0, a1, a2); } /* sqlite3_rekey */
EXPORT int SI6d14611bb8b2c8bc(int a0) { return sqlite3_release_memory(a0); } /* sqlite3_release_memory */
EXPORT void SIfca3960780d005fa(void* a0, const void* a1, int a2, void* a3) { sqlite3_result_blob(a0, a1, a2, a3); } /* sqlite3_result_blob */
EXPORT void SI24bb313f312e2857(void* a0, double a1) { sqlite3_result_double(a0, a1); } /* sqlite3_result_double */
EXPORT void SIca6f27da046939cc(void* a0, const void* a1, int a2) { sqlite3_result_error(a0, a1, a2); } /* sqlite3_result_error */
EXPORT void SI36e67160052f7f69(void* a0, const void* a1, int a2) { sqlite3_result_error16(a0, a1, a2); } /* sqlite3_result_error16 */
EXPORT void SI633e1c91fb9a8aa1(void* a0, int a1) { sqlite3_result_error_code(a0, a1); } /* sqlite3_result_error_code */
EXPORT void SI943321d364f02e5d(void* a0) { sqlite3_result_error_nomem(a0); } /* sqlite3_result_error_nomem */
EXPORT void SI69d8a1d378771295(void* a0) { sqlite3_result_error_toobig(a0); } /* sqlite3_result_error_toobig */
EXPORT void SIcd6b4ac0aeff7202(void* a0, int a1) { sqlite3_result_int(a0, a1); } /* sqlite3_result_int */
EXPORT void SI1527d54f96ad891e(void* a0, long long a1) { sqlite3_result_int64(a0, a1); } /* sqlite3_result_int64 */
EXPORT void SI21d24eac30bb9014(void* a0) { sqlite3_result_null(a0); } /* sqlite3_result_null */
EXPORT void SI9196a02c851acbfb(void* a0, const void* a1, int a2, void* a3) { sqlite3_result_text(a0, a1, a2, a3); } /* sqlite3_result_text */
EXPORT void SIc38599462746964c(void* a0, const void* a1, int a2, void* a3) { sqlite3_result_text16(a0, a1, a2, a3); } /* sqlite3_result_text16 */
EXPORT void SI23e7cf9c8e559e93(void* a0, void* a1) { sqlite3_result_value(a0, a1); } /* sqlite3_result_value */
EXPORT void SI4987aea8bdedf163(void* a0, int a1) { sqlite3_result_zeroblob(a0, a1); } /* sqlite3_result_zeroblob */
EXPORT void* SIea4313bfab0cfe57(void* a0, void* a1, void* a2) { return sqlite3_rollback_hook(a0, a1, a2); } /* sqlite3_rollback_hook */
EXPORT void* SI2c7820fd77bf7594(void* a0, void* a1, void* a2) { return sqlite3_set_authorizer(a0, a1, a2); } /* sqlite3_set_authorizer */
EXPORT int SIa62692883d0c456a(void) { return sqlite3_shutdown(); } /* sqlite3_shutdown */
EXPORT void* SI609efcf96ea8408a(void) { return sqlite3_sourceid(); } /* sqlite3_sourceid */
EXPORT int SI9c6d7cd7b7d38055(void* a0) { return sqlite3_step(a0); } /* sqlite3_step */
EXPORT int SIb4089165600bb7f5(void* a0) { return sqlite3_stmt_readonly(a0); } /* sqlite3_stmt_readonly */
EXPORT void* SI824276b89178ecbe(void* a0, void* a1, void* a2) { return sqlite3_trace(a0, a1, a2); } /* sqlite3_trace */
EXPORT void* SI3f8b1cdb4dc92eff(void* a0, int a1, void* a2, void* a3) { return sqlite3_trace_v2(a0, a1, a2, a3); } /* sqlite3_trace_v2 */
EXPORT void* SI546abd8b90c0f48d(void* a0, void* a1, void* a2) { return sqlite3_update_hook(a0, a1, a2); } /* sqlite3_update_hook */
EXPORT void* SI4abff63f9a080046(void* a0) { return sqlite3_value_blob(a0); } /* sqlite3_value_blob */
EXPORT int SIea8388f7613ed158(void* a0) { return sqlite3_value_bytes(a0); } /* sqlite3_value_bytes */
EXPORT int SIe7632ce587b97772(void* a0) { return sqlite3_value_bytes16(a0); } /* sqlite3_value_bytes16 */
EXPORT double SI863e1ae0679961f5(void* a0) { return sqlite3_value_double(a0); } /* sqlite3_value_double */
EXPORT int SIf356c1132676af25(void* a0) { return sqlite3_value_int(a0); } /* sqlite3_value_int */
EXPORT long long SIe57aa77c8884d3f9(void* a0) { return sqlite3_value_int64(a0); } /* sqlite3_value_int64 */
EXPORT int SIa0f9dd1158cbfb0c(void* a0) { return sqlite3_value_type(a0); } /* sqlite3_value_type */

/* the provider's helpers (SQLite.Interop's interop.c) */
EXPORT const void* SIa9b758d3ae2e9aea(void* stmt, int i, int* plen) { const char* p = sqlite3_bind_parameter_name(stmt, i); *plen = utf8_length(p); return p; } /* sqlite3_bind_parameter_name_interop */
EXPORT const void* SI7da3b9691a73b4a2(void* stmt, int i, int* plen) { const char* p = sqlite3_column_database_name(stmt, i); *plen = utf8_length(p); return p; } /* sqlite3_column_database_name_interop */
EXPORT const void* SIeea5cda6d9846aa5(void* stmt, int i, int* plen) { const void* p = sqlite3_column_database_name16(stmt, i); *plen = utf16_bytes(p); return p; } /* sqlite3_column_database_name16_interop */
EXPORT const void* SI8dd2c969f2a6a31e(void* stmt, int i, int* plen) { const char* p = sqlite3_column_decltype(stmt, i); *plen = utf8_length(p); return p; } /* sqlite3_column_decltype_interop */
EXPORT const void* SI9ea49276dcf9849f(void* stmt, int i, int* plen) { const void* p = sqlite3_column_decltype16(stmt, i); *plen = utf16_bytes(p); return p; } /* sqlite3_column_decltype16_interop */
EXPORT const void* SI64119fb980b7e962(void* stmt, int i, int* plen) { const char* p = sqlite3_column_name(stmt, i); *plen = utf8_length(p); return p; } /* sqlite3_column_name_interop */
EXPORT const void* SIc5d5610a73781fac(void* stmt, int i, int* plen) { const void* p = sqlite3_column_name16(stmt, i); *plen = utf16_bytes(p); return p; } /* sqlite3_column_name16_interop */
EXPORT const void* SIdeb28053ce71d5b4(void* stmt, int i, int* plen) { const char* p = sqlite3_column_origin_name(stmt, i); *plen = utf8_length(p); return p; } /* sqlite3_column_origin_name_interop */
EXPORT const void* SI57335d3e329eea8d(void* stmt, int i, int* plen) { const void* p = sqlite3_column_origin_name16(stmt, i); *plen = utf16_bytes(p); return p; } /* sqlite3_column_origin_name16_interop */
EXPORT const void* SI0fe7fecb92f1b44b(void* stmt, int i, int* plen) { const char* p = sqlite3_column_table_name(stmt, i); *plen = utf8_length(p); return p; } /* sqlite3_column_table_name_interop */
EXPORT const void* SI72b05b1ad5f34d61(void* stmt, int i, int* plen) { const void* p = sqlite3_column_table_name16(stmt, i); *plen = utf16_bytes(p); return p; } /* sqlite3_column_table_name16_interop */
EXPORT const void* SIe2cb515ade8c0235(void* stmt, int i, int* plen) { const void* p = sqlite3_column_text(stmt, i); *plen = sqlite3_column_bytes(stmt, i); return p; } /* sqlite3_column_text_interop */
EXPORT const void* SIb84ee16d149e7562(void* stmt, int i, int* plen) { const void* p = sqlite3_column_text16(stmt, i); *plen = sqlite3_column_bytes16(stmt, i); return p; } /* sqlite3_column_text16_interop */
EXPORT const void* SI9bf461db9bf83c22(void* db, int* plen) { const char* p = sqlite3_errmsg(db); *plen = utf8_length(p); return p; } /* sqlite3_errmsg_interop */
EXPORT int SIdca7c218fe9393fb(void* db, const char* sql, int nbytes, void** ppstmt, const char** pztail, int* plen) /* sqlite3_prepare_interop */
{
    int n = sqlite3_prepare_v2(db, sql, nbytes, ppstmt, pztail);
    *plen = (*pztail != 0) ? (int)strlen(*pztail) : 0;
    return n;
}
EXPORT int SIc8c63d94dd03040b(void* db, const char* dbName, const char* table, const char* column, const char** type, const char** collation, int* notNull, int* primaryKey, int* autoIncrement, int* typeLen, int* collationLen) /* sqlite3_table_column_metadata_interop */
{
    int n = sqlite3_table_column_metadata(db, dbName, table, column, type, collation, notNull, primaryKey, autoIncrement);
    *typeLen = (*type != 0) ? (int)strlen(*type) : 0;
    *collationLen = (*collation != 0) ? (int)strlen(*collation) : 0;
    return n;
}
EXPORT const void* SI013768ea228eaf06(void* value, int* plen) { const void* p = sqlite3_value_text(value); *plen = sqlite3_value_bytes(value); return p; } /* sqlite3_value_text_interop */
EXPORT const void* SIa8e1a742a358dc07(void* value, int* plen) { const void* p = sqlite3_value_text16(value); *plen = sqlite3_value_bytes16(value); return p; } /* sqlite3_value_text16_interop */
EXPORT int SI24f5c83eaddd65e8(void* p) { return (int)sqlite3_msize(p); } /* sqlite3_malloc_size_interop */
EXPORT const void* SI075258fe7332f5c9(void) { return "1.0.115.5"; } /* interop_libversion: the provider version it pairs with */
EXPORT const void* SIab3ed5feb3c43f0c(void) { return "stubs/SQLiteInterop.c"; } /* interop_sourceid */
EXPORT int SIada7f27769d7f95b(void* option) { return 0; } /* interop_compileoption_used: no interop options */
EXPORT const void* SIc2d8715ee8c9e908(int n) { return 0; } /* interop_compileoption_get */
EXPORT int SIa1d7e21a548b910c(void* db) { return sqlite3_close_v2(db); } /* sqlite3_close_interop */
EXPORT int SIb391996b7b633820(void* db, const char* name, int nArg, int textRep, void* user, void* func, void* step, void* final, int needCollSeq) { return sqlite3_create_function(db, name, nArg, textRep, user, func, step, final); } /* sqlite3_create_function_interop */
EXPORT int SIdbbe1b52f304f379(void* stmt) { return sqlite3_finalize(stmt); } /* sqlite3_finalize_interop */
EXPORT int SI7cd7250399b1ea60(void* backup) { return sqlite3_backup_finish(backup); } /* sqlite3_backup_finish_interop */
EXPORT int SIf8090240c1414098(void* blob) { return sqlite3_blob_close(blob); } /* sqlite3_blob_close_interop */
EXPORT int SIfcfad09d1b0a60ec(const char* filename, const char* vfsName, int flags, int extFuncs, void** ppdb) /* sqlite3_open_interop */
{
    int n = sqlite3_open_v2(filename, ppdb, flags, vfsName);
    if (n == SQLITE_OK && extFuncs) n = register_functions(*ppdb);
    return n;
}
EXPORT int SId00f524badf4f5cf(const char* filename, const char* vfsName, int flags, int extFuncs, void** ppdb) /* sqlite3_open16_interop */
{
    int n = SIfcfad09d1b0a60ec(filename, vfsName, flags, extFuncs, ppdb);
    if (n == SQLITE_OK) n = sqlite3_exec(*ppdb, "PRAGMA encoding = \"UTF-16\";", 0, 0, 0);
    return n;
}
EXPORT int SI7a4943591207dd14(void* stmt) { return sqlite3_reset(stmt); } /* sqlite3_reset_interop */
EXPORT int SI6e6c544c028b2de9(void* db) { return sqlite3_changes(db); } /* sqlite3_changes_interop */
EXPORT const void* SI2b074e8cf29cb472(void* context, int* type, int* encoding, int* plen) { *type = 0; *encoding = 0; *plen = 0; return 0; } /* sqlite3_context_collseq_interop */
EXPORT int SIc0bb4eab77f5a999(void* context, const void* p1, int l1, const void* p2, int l2) { return 0; } /* sqlite3_context_collcompare_interop */
EXPORT int SI050169b0f137dcac(void* stmt, int cursor, long long* rowid) { *rowid = 0; return SQLITE_ERROR; } /* sqlite3_cursor_rowid_interop */
EXPORT int SI77ffe3fede90bfbb(void* db, const void* dbName, const void* index, const void* column, int* order, int* onError, const char** collation, int* collationLen) { *order = 0; *onError = 0; *collation = 0; *collationLen = 0; return SQLITE_ERROR; } /* sqlite3_index_column_info_interop */
EXPORT int SI349980d776ee39ac(void* stmt, int db, int tableRootPage) { return -1; } /* sqlite3_table_cursor_interop */
