/*
 * Stand-in for the Windows resource API that Interfaces/src/DLLInterface.cs calls in kernel32
 * and user32, which this machine does not have. It does the same work on real PE files (PE32 and
 * PE32+): loads a DLL's resources, finds strings and resources by integer type and id, and
 * rewrites a DLL's resource section with updated entries. Mono maps kernel32.dll and user32.dll to
 * this library through Interfaces.dll.config.
 *
 * A lookup takes language 1033 where an entry has it, else its first language. Paths come as
 * UTF-16 with '\' separators, taken as '/'. A file whose resource section is not its last section
 * is refused for updates. On failure LoadLibraryW returns NULL with errno set, and leaves errno 0
 * on success, as Mono reports errno as the last error.
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define RT_STRING 6
#define PREFERRED_LANGUAGE 1033

typedef struct {
	uint32_t id;        /* integer id, used when name is NULL */
	uint16_t *name;     /* UTF-16 name, not terminated */
	uint16_t nameLength;
} Key;

typedef struct {
	Key type;
	Key name;
	uint16_t language;
	uint8_t *data;
	uint32_t size;
	int owned;          /* data was allocated here, not taken from the file */
} Resource;

typedef struct {
	char *path;
	uint8_t *file;
	size_t fileSize;
	Resource *resources;
	size_t count;
	size_t capacity;
	/* where the resource section stands in the file */
	size_t sectionHeader;
	uint32_t sectionAddress;
	uint32_t sectionOffset;
	size_t optionalHeader;
	int pe32plus;
} Module;

static uint16_t read16(const uint8_t *p) { return (uint16_t)(p[0] | p[1] << 8); }
static uint32_t read32(const uint8_t *p) { return (uint32_t)read16(p) | (uint32_t)read16(p + 2) << 16; }
static void write16(uint8_t *p, uint32_t v) { p[0] = (uint8_t)v; p[1] = (uint8_t)(v >> 8); }
static void write32(uint8_t *p, uint32_t v) { write16(p, v); write16(p + 2, v >> 16); }
static uint32_t alignUp(uint32_t value, uint32_t alignment) { return alignment ? (value + alignment - 1) / alignment * alignment : value; }

/* UTF-16 path to a UTF-8 one, '\' taken as '/' */
static char *pathFromWide(const uint16_t *wide)
{
	size_t length = 0;
	while (wide[length])
		length++;
	char *path = malloc(length * 3 + 1), *out = path;
	for (size_t i = 0; i < length; i++) {
		uint32_t c = wide[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < length && wide[i + 1] >= 0xDC00 && wide[i + 1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (wide[++i] - 0xDC00);
		if (c == '\\')
			c = '/';
		if (c < 0x80) {
			*out++ = (char)c;
		} else if (c < 0x800) {
			*out++ = (char)(0xC0 | c >> 6);
			*out++ = (char)(0x80 | (c & 0x3F));
		} else if (c < 0x10000) {
			*out++ = (char)(0xE0 | c >> 12);
			*out++ = (char)(0x80 | (c >> 6 & 0x3F));
			*out++ = (char)(0x80 | (c & 0x3F));
		} else {
			*out++ = (char)(0xF0 | c >> 18);
			*out++ = (char)(0x80 | (c >> 12 & 0x3F));
			*out++ = (char)(0x80 | (c >> 6 & 0x3F));
			*out++ = (char)(0x80 | (c & 0x3F));
		}
	}
	*out = 0;
	return path;
}

static int compareKeys(const Key *a, const Key *b)
{
	/* named entries come before integer ids, as in a resource directory */
	if (a->name && !b->name)
		return -1;
	if (!a->name && b->name)
		return 1;
	if (!a->name)
		return a->id < b->id ? -1 : a->id > b->id;
	for (uint16_t i = 0; i < a->nameLength && i < b->nameLength; i++) {
		uint16_t x = a->name[i], y = b->name[i];
		if (x >= 'a' && x <= 'z')
			x -= 32;
		if (y >= 'a' && y <= 'z')
			y -= 32;
		if (x != y)
			return x < y ? -1 : 1;
	}
	return a->nameLength < b->nameLength ? -1 : a->nameLength > b->nameLength;
}

static int compareResources(const void *a, const void *b)
{
	const Resource *x = a, *y = b;
	int c = compareKeys(&x->type, &y->type);
	if (!c)
		c = compareKeys(&x->name, &y->name);
	if (!c)
		c = x->language < y->language ? -1 : x->language > y->language;
	return c;
}

static void addResource(Module *module, Resource resource)
{
	if (module->count == module->capacity) {
		module->capacity = module->capacity ? module->capacity * 2 : 64;
		module->resources = realloc(module->resources, module->capacity * sizeof(Resource));
	}
	module->resources[module->count++] = resource;
}

/* a directory entry's name or id; names stand at an offset in the section */
static int readKey(const uint8_t *section, uint32_t sectionSize, uint32_t value, Key *key)
{
	memset(key, 0, sizeof(*key));
	if (!(value & 0x80000000u)) {
		key->id = value & 0xFFFF;
		return 1;
	}
	uint32_t offset = value & 0x7FFFFFFFu;
	if (offset + 2 > sectionSize || offset + 2 + 2u * read16(section + offset) > sectionSize)
		return 0;
	key->nameLength = read16(section + offset);
	key->name = (uint16_t *)(section + offset + 2);
	return 1;
}

/* reads the type, name and language levels of the resource directory */
static int readDirectory(Module *module, const uint8_t *section, uint32_t sectionSize, uint32_t offset, int level, Key *keys)
{
	if (offset + 16 > sectionSize)
		return 0;
	uint32_t entries = (uint32_t)read16(section + offset + 12) + read16(section + offset + 14);
	if (offset + 16 + entries * 8 > sectionSize)
		return 0;
	for (uint32_t i = 0; i < entries; i++) {
		const uint8_t *entry = section + offset + 16 + i * 8;
		uint32_t target = read32(entry + 4);
		if (!readKey(section, sectionSize, read32(entry), &keys[level]))
			return 0;
		if (target & 0x80000000u) {
			if (level == 2 || !readDirectory(module, section, sectionSize, target & 0x7FFFFFFFu, level + 1, keys))
				return 0;
		} else {
			if (level != 2 || target + 16 > sectionSize)
				return 0;
			uint32_t rva = read32(section + target), size = read32(section + target + 4);
			if (rva < module->sectionAddress || rva - module->sectionAddress + (uint64_t)size > sectionSize)
				return 0;
			Resource resource = { keys[0], keys[1], (uint16_t)keys[2].id, (uint8_t *)section + (rva - module->sectionAddress), size, 0 };
			addResource(module, resource);
		}
	}
	return 1;
}

/* reads a PE file and its resources */
static Module *openModule(const uint16_t *widePath, int withResources)
{
	Module *module = calloc(1, sizeof(Module));
	module->path = pathFromWide(widePath);
	FILE *f = fopen(module->path, "rb");
	if (!f)
		goto failed;
	fseek(f, 0, SEEK_END);
	module->fileSize = (size_t)ftell(f);
	fseek(f, 0, SEEK_SET);
	module->file = malloc(module->fileSize + 1);
	size_t got = fread(module->file, 1, module->fileSize, f);
	fclose(f);
	errno = EINVAL;
	if (got != module->fileSize || module->fileSize < 64 || memcmp(module->file, "MZ", 2))
		goto failed;
	uint8_t *file = module->file;
	size_t pe = read32(file + 0x3C);
	if (pe + 24 > module->fileSize || memcmp(file + pe, "PE\0\0", 4))
		goto failed;
	uint32_t sections = read16(file + pe + 6);
	size_t optional = pe + 24, table = optional + read16(file + pe + 20);
	if (table + sections * 40 > module->fileSize || optional + 2 > module->fileSize)
		goto failed;
	module->optionalHeader = optional;
	module->pe32plus = read16(file + optional) == 0x20B;
	size_t directories = optional + (module->pe32plus ? 112 : 96);
	if (read32(file + optional + (module->pe32plus ? 108 : 92)) < 3 || directories + 24 > table)
		goto failed;
	uint32_t resourceAddress = read32(file + directories + 16);
	errno = 0;
	if (!resourceAddress)
		return module;
	for (uint32_t i = 0; i < sections; i++) {
		size_t header = table + i * 40;
		uint32_t address = read32(file + header + 12), rawSize = read32(file + header + 16), raw = read32(file + header + 20);
		uint32_t size = read32(file + header + 8);
		if (size < rawSize)
			size = rawSize;
		if (resourceAddress < address || resourceAddress >= address + size)
			continue;
		errno = EINVAL;
		if (resourceAddress != address || raw + (uint64_t)rawSize > module->fileSize)
			goto failed;
		module->sectionHeader = header;
		module->sectionAddress = address;
		module->sectionOffset = raw;
		Key keys[3];
		if (withResources && !readDirectory(module, file + raw, rawSize, 0, 0, keys))
			goto failed;
		qsort(module->resources, module->count, sizeof(Resource), compareResources);
		errno = 0;
		return module;
	}
	errno = EINVAL;
failed:;
	int error = errno ? errno : EINVAL;
	free(module->resources);
	free(module->file);
	free(module->path);
	free(module);
	errno = error;
	return NULL;
}

static void closeModule(Module *module)
{
	for (size_t i = 0; i < module->count; i++)
		if (module->resources[i].owned)
			free(module->resources[i].data);
	free(module->resources);
	free(module->file);
	free(module->path);
	free(module);
}

/* the entry of an integer type and id, language 1033 where it has it, else its first language */
static Resource *findResource(Module *module, uint32_t type, uint32_t id)
{
	Resource key = { { type, NULL, 0 }, { id, NULL, 0 }, 0, NULL, 0, 0 };
	size_t low = 0, high = module->count;
	while (low < high) {
		size_t middle = (low + high) / 2;
		if (compareResources(&module->resources[middle], &key) < 0)
			low = middle + 1;
		else
			high = middle;
	}
	Resource *first = NULL;
	for (size_t i = low; i < module->count; i++) {
		Resource *r = &module->resources[i];
		if (r->type.name || r->name.name || r->type.id != type || r->name.id != id)
			break;
		if (!first)
			first = r;
		if (r->language == PREFERRED_LANGUAGE)
			return r;
	}
	return first;
}

void SetLastError(uint32_t code)
{
	errno = (int)code;
}

void *LoadLibraryW(const uint16_t *path)
{
	Module *module = openModule(path, 1);
	if (module)
		errno = 0;
	return module;
}

int FreeLibrary(void *module)
{
	if (module)
		closeModule(module);
	return module != NULL;
}

int LoadStringW(void *module, uint32_t id, uint16_t *buffer, int bufferLength)
{
	Resource *block = module ? findResource(module, RT_STRING, id / 16 + 1) : NULL;
	if (!block || bufferLength < 1)
		return 0;
	uint32_t offset = 0;
	for (uint32_t entry = 0; entry < id % 16; entry++) {
		if (offset + 2 > block->size)
			return 0;
		offset += 2 + 2u * read16(block->data + offset);
	}
	if (offset + 2 > block->size)
		return 0;
	uint32_t length = read16(block->data + offset);
	if (offset + 2 + 2 * length > block->size)
		return 0;
	if (length > (uint32_t)bufferLength - 1)
		length = (uint32_t)bufferLength - 1;
	for (uint32_t i = 0; i < length; i++)
		buffer[i] = read16(block->data + offset + 2 + 2 * i);
	buffer[length] = 0;
	return (int)length;
}

void *FindResourceW(void *module, uintptr_t name, uintptr_t type)
{
	if (!module || name > 0xFFFF || type > 0xFFFF)
		return NULL;
	return findResource(module, (uint32_t)type, (uint32_t)name);
}

void *LoadResource(void *module, void *resource)
{
	return resource ? ((Resource *)resource)->data : NULL;
}

void *LockResource(void *data)
{
	return data;
}

uint32_t SizeofResource(void *module, void *resource)
{
	return resource ? ((Resource *)resource)->size : 0;
}

void *BeginUpdateResourceW(const uint16_t *path, int deleteExisting)
{
	Module *module = openModule(path, !deleteExisting);
	if (module && !module->sectionHeader) {
		closeModule(module);
		return NULL;
	}
	return module;
}

int UpdateResourceW(void *handle, uintptr_t type, uintptr_t name, uint16_t language, const void *data, uint32_t size)
{
	Module *module = handle;
	if (!module || type > 0xFFFF || name > 0xFFFF)
		return 0;
	Resource resource = { { (uint32_t)type, NULL, 0 }, { (uint32_t)name, NULL, 0 }, language, NULL, size, 1 };
	size_t i = 0;
	while (i < module->count && compareResources(&module->resources[i], &resource) < 0)
		i++;
	int exists = i < module->count && !compareResources(&module->resources[i], &resource);
	if (exists && module->resources[i].owned)
		free(module->resources[i].data);
	if (!data || !size) {
		/* no data removes the entry */
		if (exists)
			memmove(&module->resources[i], &module->resources[i + 1], (module->count-- - i - 1) * sizeof(Resource));
		return 1;
	}
	resource.data = malloc(size);
	memcpy(resource.data, data, size);
	if (!exists) {
		addResource(module, resource);
		memmove(&module->resources[i + 1], &module->resources[i], (module->count - i - 1) * sizeof(Resource));
	}
	module->resources[i] = resource;
	return 1;
}

/* size of a name written into the section: its length, its characters, kept to 2 bytes */
static uint32_t nameSize(const Key *key)
{
	return key->name ? 2 + 2u * key->nameLength : 0;
}

static uint32_t writeName(uint8_t *section, uint32_t *strings, const Key *key)
{
	if (!key->name)
		return key->id;
	uint32_t at = *strings;
	write16(section + at, key->nameLength);
	memcpy(section + at + 2, key->name, 2u * key->nameLength);
	*strings += nameSize(key);
	return 0x80000000u | at;
}

static int sameName(const Resource *a, const Resource *b)
{
	return !compareKeys(&a->type, &b->type) && !compareKeys(&a->name, &b->name);
}

/* writes a directory's header, with its counts of named and of integer entries */
static void writeDirectory(uint8_t *directory, uint32_t named, uint32_t ids)
{
	write16(directory + 12, named);
	write16(directory + 14, ids);
}

/* builds the resource section: directories, data entries, names, then the data itself */
static uint8_t *buildSection(Module *module, uint32_t *sectionSize)
{
	Resource *r = module->resources;
	size_t n = module->count;
	uint32_t types = 0, namedTypes = 0, names = 0, strings = 0, data = 0;
	for (size_t i = 0; i < n; i++) {
		int newType = !i || compareKeys(&r[i].type, &r[i - 1].type);
		if (newType) {
			types++;
			namedTypes += r[i].type.name != NULL;
			strings += nameSize(&r[i].type);
		}
		if (newType || !sameName(&r[i], &r[i - 1])) {
			names++;
			strings += nameSize(&r[i].name);
		}
		data += alignUp(r[i].size, 8);
	}
	uint32_t entries = 16 + 8 * types + 16 * types + 8 * names + 16 * names + 8 * (uint32_t)n;
	uint32_t stringsAt = entries + 16 * (uint32_t)n, dataAt = alignUp(stringsAt + strings, 8);
	*sectionSize = dataAt + data;
	uint8_t *section = calloc(1, *sectionSize ? *sectionSize : 1);

	/* the root, then each type's directory of names, then each name's directory of languages */
	uint32_t typeDirectory = 16 + 8 * types, nameDirectory = typeDirectory + 16 * types + 8 * names;
	uint32_t rootEntry = 16, typeEntry = 0, nameEntry = 0, dataPos = dataAt;
	writeDirectory(section, namedTypes, types - namedTypes);
	for (size_t i = 0; i < n; i++) {
		int newType = !i || compareKeys(&r[i].type, &r[i - 1].type);
		if (newType) {
			uint32_t typeNames = 0, namedNames = 0;
			for (size_t j = i; j < n && !compareKeys(&r[j].type, &r[i].type); j++)
				if (j == i || !sameName(&r[j], &r[j - 1])) {
					typeNames++;
					namedNames += r[j].name.name != NULL;
				}
			write32(section + rootEntry, writeName(section, &stringsAt, &r[i].type));
			write32(section + rootEntry + 4, 0x80000000u | typeDirectory);
			rootEntry += 8;
			writeDirectory(section + typeDirectory, namedNames, typeNames - namedNames);
			typeEntry = typeDirectory + 16;
			typeDirectory += 16 + 8 * typeNames;
		}
		if (newType || !sameName(&r[i], &r[i - 1])) {
			uint32_t languages = 0;
			for (size_t j = i; j < n && sameName(&r[j], &r[i]); j++)
				languages++;
			write32(section + typeEntry, writeName(section, &stringsAt, &r[i].name));
			write32(section + typeEntry + 4, 0x80000000u | nameDirectory);
			typeEntry += 8;
			writeDirectory(section + nameDirectory, 0, languages);
			nameEntry = nameDirectory + 16;
			nameDirectory += 16 + 8 * languages;
		}
		write32(section + nameEntry, r[i].language);
		write32(section + nameEntry + 4, entries);
		nameEntry += 8;
		write32(section + entries, module->sectionAddress + dataPos);
		write32(section + entries + 4, r[i].size);
		entries += 16;
		memcpy(section + dataPos, r[i].data, r[i].size);
		dataPos += alignUp(r[i].size, 8);
	}
	return section;
}

/* writes the file back with its resource section, the last one, rebuilt */
static int writeModule(Module *module)
{
	uint8_t *file = module->file;
	size_t optional = module->optionalHeader, header = module->sectionHeader;
	size_t pe = read32(file + 0x3C);
	uint32_t sections = read16(file + pe + 6);
	size_t table = optional + read16(file + pe + 20);
	for (uint32_t i = 0; i < sections; i++) {
		size_t other = table + i * 40;
		if (other != header && (read32(file + other + 12) > module->sectionAddress || read32(file + other + 20) > module->sectionOffset))
			return 0;
	}
	uint32_t sectionAlignment = read32(file + optional + 32), fileAlignment = read32(file + optional + 36);
	uint32_t size;
	uint8_t *section = buildSection(module, &size);
	uint32_t rawSize = alignUp(size, fileAlignment), oldRawSize = read32(file + header + 16);
	uint8_t *rewritten = calloc(1, module->sectionOffset + rawSize);
	memcpy(rewritten, file, module->sectionOffset);
	memcpy(rewritten + module->sectionOffset, section, size);
	free(section);
	write32(rewritten + header + 8, size);
	write32(rewritten + header + 16, rawSize);
	write32(rewritten + optional + 56, alignUp(module->sectionAddress + size, sectionAlignment));
	uint32_t initializedData = read32(file + optional + 8);
	write32(rewritten + optional + 8, initializedData >= oldRawSize ? initializedData - oldRawSize + rawSize : rawSize);
	write32(rewritten + optional + 64, 0);
	size_t directories = optional + (module->pe32plus ? 112 : 96);
	write32(rewritten + directories + 20, size);
	/* what stood after the last section, a signature among it, is gone */
	write32(rewritten + directories + 32, 0);
	write32(rewritten + directories + 36, 0);
	FILE *f = fopen(module->path, "wb");
	int written = f && fwrite(rewritten, 1, module->sectionOffset + rawSize, f) == module->sectionOffset + rawSize;
	if (f && fclose(f))
		written = 0;
	free(rewritten);
	return written;
}

int EndUpdateResourceW(void *handle, int discard)
{
	Module *module = handle;
	if (!module)
		return 0;
	int done = discard || writeModule(module);
	closeModule(module);
	return done;
}
