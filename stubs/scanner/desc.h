/* Scanner stand-ins (Sti.dll, InstallVer_*.dll, ScandAllPRO_check.dll, the CheckVL settings
   libraries of ../checkvl): reading the scanner description file named by $AGENT_SCANNER, lines
   "key=value" (format in README.txt beside this file). An unset variable or an unreadable file
   describes a PC with nothing attached and nothing installed. */
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>

/* Copies the value of key into buf (n bytes) and returns buf, or returns NULL if the key is absent. */
char *desc_get(const char *key, char *buf, size_t n);

/* Writes the lines whose key starts with prefix to out, as "<rest of the key>=<value>". */
void desc_each(const char *prefix, FILE *out);

/* Copies the UTF-8 text s into w as UTF-16 (what Mono hands a native LPWStr buffer), at most n units
   with the terminating 0. */
void desc_utf16(uint16_t *w, const char *s, size_t n);

/* Full path of the stand-in library that contains addr. */
void desc_self(void *addr, char *buf, size_t n);

/* The description key "<what>.<NAME>" of the stand-in library that contains addr, named
   <prefix><NAME>.dll. */
void desc_key(void *addr, const char *prefix, const char *what, char *key, size_t n);
