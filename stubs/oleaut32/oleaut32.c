/*
 * Stand-in for Windows' oleaut32.dll (OLE Automation), which can't be had off Windows.
 * Only the functions the project calls, doing their work on the native memory:
 * VariantClear, SafeArrayAllocDescriptor, SafeArrayAllocData and SafeArrayDestroy.
 * Built by CMAdapter.csproj into liboleaut32.so, which Mono loads for "oleaut32.dll".
 */
#include <stdint.h>
#include <stdlib.h>

#define S_OK 0
#define E_INVALIDARG ((int32_t) 0x80070057)
#define E_OUTOFMEMORY ((int32_t) 0x8007000E)

enum { VT_EMPTY = 0, VT_BSTR = 8, VT_DISPATCH = 9, VT_UNKNOWN = 13, VT_ARRAY = 0x2000, VT_BYREF = 0x4000 };

typedef struct { uint32_t cElements; int32_t lLbound; } SAFEARRAYBOUND;

typedef struct {
	uint16_t cDims;
	uint16_t fFeatures;
	uint32_t cbElements;
	uint32_t cLocks;
	void *pvData;
	SAFEARRAYBOUND rgsabound[1];
} SAFEARRAY;

/* IUnknown: AddRef and Release follow QueryInterface in the vtable. */
typedef struct IUnknown { struct { void *QueryInterface; void *AddRef; uint32_t (*Release)(struct IUnknown *); } *lpVtbl; } IUnknown;

typedef struct {
	uint16_t vt;
	uint16_t wReserved1, wReserved2, wReserved3;
	union { IUnknown *punk; SAFEARRAY *parray; uint16_t *bstrVal; void *record[2]; };
} VARIANT;

int32_t SafeArrayAllocDescriptor(uint32_t cDims, SAFEARRAY **ppsaOut)
{
	if (cDims == 0 || ppsaOut == NULL)
		return E_INVALIDARG;
	*ppsaOut = calloc(1, sizeof(SAFEARRAY) + (cDims - 1) * sizeof(SAFEARRAYBOUND));
	if (*ppsaOut == NULL)
		return E_OUTOFMEMORY;
	(*ppsaOut)->cDims = (uint16_t) cDims;
	return S_OK;
}

int32_t SafeArrayAllocData(SAFEARRAY *psa)
{
	if (psa == NULL)
		return E_INVALIDARG;
	size_t size = psa->cbElements;
	for (uint16_t i = 0; i < psa->cDims; i++)
		size *= psa->rgsabound[i].cElements;
	psa->pvData = calloc(1, size ? size : 1);
	return psa->pvData ? S_OK : E_OUTOFMEMORY;
}

int32_t SafeArrayDestroy(SAFEARRAY *psa)
{
	if (psa == NULL)
		return S_OK;
	free(psa->pvData);
	free(psa);
	return S_OK;
}

int32_t VariantClear(VARIANT *pvarg)
{
	if (pvarg == NULL)
		return E_INVALIDARG;
	if (pvarg->vt & VT_BYREF)
		; /* a reference owns nothing */
	else if (pvarg->vt & VT_ARRAY)
		SafeArrayDestroy(pvarg->parray);
	else if (pvarg->vt == VT_BSTR && pvarg->bstrVal != NULL)
		free((char *) pvarg->bstrVal - sizeof(uint32_t)); /* the length prefix starts the block */
	else if ((pvarg->vt == VT_UNKNOWN || pvarg->vt == VT_DISPATCH) && pvarg->punk != NULL)
		pvarg->punk->lpVtbl->Release(pvarg->punk);
	pvarg->vt = VT_EMPTY;
	return S_OK;
}
