/* Scanner stand-ins (Sti.dll, InstallVer_*.dll, ScandAllPRO_check.dll): reading the scanner
   description file named by $AGENT_SCANNER, lines "key=value" (format in README.txt beside this
   file). An unset variable or an unreadable file describes a PC with nothing attached and nothing
   installed. */
#include <stddef.h>

/* Copies the value of key into buf (n bytes) and returns buf, or returns NULL if the key is absent. */
char *desc_get(const char *key, char *buf, size_t n);

/* Full path of the stand-in library that contains addr. */
void desc_self(void *addr, char *buf, size_t n);
