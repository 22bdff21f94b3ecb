/*
 * Stand-in for the native secRMM10.dll (password encryption) and for the three kernel32.dll
 * loader functions that CryptographyDll.DynamicDllLoad imports. Built with gcc into
 * libsecRMM10.so; CryptographyDll.dll.config maps kernel32.dll to it under Mono.
 * Encryption: each UTF-16 unit is XORed with a key and written as four hex digits.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static const char m_szKey[] = "secRMM10";

static uint16_t KeyAt(int iIndex_in) {
    return (uint16_t)m_szKey[iIndex_in % (int)(sizeof(m_szKey) - 1)];
}

/* wchar in (UTF-16, as on Windows), ANSI hex text out */
char *CryptographyDllEncrypt(const uint16_t *pwData_in, int iDataLen_in) {
    char *pszOut = malloc((size_t)iDataLen_in * 4 + 1);
    int i;
    if (pszOut == NULL) {
        return NULL;
    }
    for (i = 0; i < iDataLen_in; i++) {
        sprintf(pszOut + i * 4, "%04x", (unsigned)(pwData_in[i] ^ KeyAt(i)));
    }
    pszOut[iDataLen_in * 4] = '\0';
    return pszOut;
}

/* wchar hex text in, wchar (UTF-16) text out */
uint16_t *CryptographyDllDecrypt(const uint16_t *pwData_in, int iDataLen_in) {
    int iCount = iDataLen_in / 4;
    uint16_t *pwOut = malloc(((size_t)iCount + 1) * sizeof(uint16_t));
    int i, j;
    if (pwOut == NULL) {
        return NULL;
    }
    for (i = 0; i < iCount; i++) {
        char szHex[5];
        for (j = 0; j < 4; j++) {
            szHex[j] = (char)pwData_in[i * 4 + j];
        }
        szHex[4] = '\0';
        pwOut[i] = (uint16_t)(strtoul(szHex, NULL, 16) ^ KeyAt(i));
    }
    pwOut[iCount] = 0;
    return pwOut;
}

void *CryptographyDllReleaseUnManagedMemory(void *pData_in) {
    free(pData_in);
    return NULL;
}

/* kernel32 loader functions; a name ending in secRMM10.dll gives this library */
void *LoadLibrary(const char *pszName_in) {
    static const char szDllName[] = "secRMM10.dll";
    size_t nLen = strlen(pszName_in);
    Dl_info info;

    if (nLen >= sizeof(szDllName) - 1 && strcmp(pszName_in + nLen - (sizeof(szDllName) - 1), szDllName) == 0) {
        if (dladdr((void *)&LoadLibrary, &info) == 0) {
            return NULL;
        }
        return dlopen(info.dli_fname, RTLD_NOW);
    }
    return dlopen(pszName_in, RTLD_NOW);
}

void *GetProcAddress(void *hModule_in, const char *pszProcName_in) {
    return dlsym(hModule_in, pszProcName_in);
}

int FreeLibrary(void *hModule_in) {
    return dlclose(hModule_in) == 0;
}
