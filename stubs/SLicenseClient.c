/*
 * Stand-in for the native license client library SLicenseClient, which cannot be had here.
 * It holds only the six entry points that CloudLicensingClient calls, and computes each result
 * from its inputs with simple keyed functions: it is not the real license format or cipher.
 *
 * Its keyset layout: an extended keyset is a 272-byte publisher key followed by at least 32
 * more bytes. The keyed functions use the first 32 bytes of whichever keyset they are given.
 * Built by the 003 library's project: cc -shared -fPIC -o libSLicenseClient.so SLicenseClient.c
 */
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#define PUBLISHER_KEY_SIZE 272
#define KEY_SIZE 32
#define BLOCK_SIZE 128
#define NAME_OFFSET 52
#define CHECK_OFFSET 120

static uint64_t hash(uint64_t h, const unsigned char *data, size_t length)
{
	for (size_t i = 0; i < length; i++)
		h = (h ^ data[i]) * 1099511628211ULL;
	return h;
}

static uint64_t keyed_hash(const unsigned char *keyset, const unsigned char *data, size_t length)
{
	return hash(hash(14695981039346656037ULL, keyset, KEY_SIZE), data, length);
}

/* One Feistel round function, keyed by 8 bytes of the keyset per round. */
static uint16_t round_function(const unsigned char *keyset, int round, uint16_t half)
{
	unsigned char input[2] = { (unsigned char)half, (unsigned char)(half >> 8) };
	uint64_t h = hash(hash(14695981039346656037ULL, keyset + round * 8, 8), input, 2);
	return (uint16_t)(h ^ (h >> 16) ^ (h >> 32) ^ (h >> 48));
}

uint32_t SLicenseClient_Encode__F2K2DEE0K2DEEZ(const unsigned char *keyset, uint32_t number)
{
	uint16_t left = (uint16_t)(number >> 16), right = (uint16_t)number;
	for (int round = 0; round < 4; round++)
	{
		uint16_t t = right;
		right = left ^ round_function(keyset, round, right);
		left = t;
	}
	return ((uint32_t)left << 16) | right;
}

uint32_t SLicenseClient_Decode__F2K2DEE0K2DEEZ(const unsigned char *keyset, uint32_t number)
{
	uint16_t left = (uint16_t)(number >> 16), right = (uint16_t)number;
	for (int round = 3; round >= 0; round--)
	{
		uint16_t t = left;
		left = right ^ round_function(keyset, round, left);
		right = t;
	}
	return ((uint32_t)left << 16) | right;
}

int SLicenseClient_ExtractPublisherKey__F2PBDHPAD2ZZ(const unsigned char *extendedKeyset, int length, unsigned char *buffer)
{
	if (length < PUBLISHER_KEY_SIZE + KEY_SIZE)
		return 1;
	memcpy(buffer, extendedKeyset, PUBLISHER_KEY_SIZE);
	return 0;
}

void SLicenseClient_EncodeProductKey__F3K0K2DEET2DEE0XZ(uint32_t licenseNumber, const unsigned char *keyset, char *buffer)
{
	uint32_t code = SLicenseClient_Encode__F2K2DEE0K2DEEZ(keyset, licenseNumber);
	snprintf(buffer, 30, "%04X-%04X", code >> 16, code & 0xFFFF);
}

void SLicenseClient_EncodeProductKey__F4K0K_K2DEET2DEE0XZ(uint32_t licenseNumber, uint64_t data, const unsigned char *keyset, char *buffer)
{
	uint32_t code = SLicenseClient_Encode__F2K2DEE0K2DEEZ(keyset, licenseNumber);
	uint32_t low = SLicenseClient_Encode__F2K2DEE0K2DEEZ(keyset, (uint32_t)data ^ code);
	uint32_t high = SLicenseClient_Encode__F2K2DEE0K2DEEZ(keyset, (uint32_t)(data >> 32) ^ code);
	snprintf(buffer, 30, "%04X-%04X-%04X-%04X-%04X-%04X",
		code >> 16, code & 0xFFFF, low >> 16, low & 0xFFFF, high >> 16, high & 0xFFFF);
}

/* Block: publisher id, license id and infos (16 bytes each), major and minor (little-endian),
 * the name (NUL-padded, cut to fit), then an 8-byte check value keyed by the keyset over all of
 * that and the whole name. */
void SLicenseClient_BuildCloudLicenseA__FUC6AGUC3AGUC3AEPBDK2UC2DEEC1PAUC0Y09K2DEEXZ(
	const unsigned char *publisherId, const unsigned char *licenseId, const char *appName,
	uint16_t major, uint16_t minor, const unsigned char *licenseInfos,
	const unsigned char *keyset, unsigned char *block)
{
	size_t nameLength = strlen(appName);
	memset(block, 0, BLOCK_SIZE);
	memcpy(block, publisherId, 16);
	memcpy(block + 16, licenseId, 16);
	memcpy(block + 32, licenseInfos, 16);
	block[48] = (unsigned char)major;
	block[49] = (unsigned char)(major >> 8);
	block[50] = (unsigned char)minor;
	block[51] = (unsigned char)(minor >> 8);
	memcpy(block + NAME_OFFSET, appName, nameLength < CHECK_OFFSET - NAME_OFFSET - 1 ? nameLength : CHECK_OFFSET - NAME_OFFSET - 1);
	uint64_t check = hash(keyed_hash(keyset, block, CHECK_OFFSET), (const unsigned char *)appName, nameLength);
	for (int i = 0; i < 8; i++)
		block[CHECK_OFFSET + i] = (unsigned char)(check >> (8 * i));
}
