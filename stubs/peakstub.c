/*
 * Stand-in for PEAK's native PcanApi.dll, PCANBasic.dll and PLinApi.dll, and for kernel32's
 * IsWow64Process2, which these machines don't have. Mono reaches it through the dllmap in
 * SettingsBackend.dll.config.
 *
 * It simulates the machine described by the text file that PEAK_STUB_MACHINE names (see
 * machine.txt): every call reads the file, answers from it and writes back what it changes.
 * One record a line: a kind, then "key=value" fields separated by ";".
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/utsname.h>

#define MAX_LINES 256
#define LINE_SIZE 512

/* PcanApi: the codes of StatusErrors, ObjectClass and the PCAN_PARAM_ entries */
#define ERR_OK 0
#define ERR_ILLPARAMTYPE 0x40000
#define ERR_UNKNOWN 0x10000000
#define ERR_NODRIVER 0x20000 /* the driver isn't loaded */
#define ERR_ILLHANDLE 0x1C00 /* a hardware or client the machine doesn't have */
#define CLASS_HARDWARE 1
#define CLASS_CLIENT 2
#define IOCTL_READ_PCI_REGISTER 4
#define IOCTL_WRITE_REGISTRY 6
#define HWPARAM_FIRMWARE_REVISION 1 /* CanApi2Parameter.FirmwareRevision */

/* PCANBasic: TPCANParameter */
#define BASIC_ATTACHED_CHANNELS_COUNT 1
#define BASIC_ATTACHED_CHANNELS 2
#define BASIC_ERR_ILLPARAMTYPE 0x40000

/* PLinApi: TLINHardwareParam and errors */
#define LIN_NAME 1
#define LIN_DEVICE_NUMBER 2
#define LIN_CHANNEL_NUMBER 3
#define LIN_TYPE 4
#define LIN_FIRMWARE 5
#define LIN_ID_NUMBER 6
#define LIN_ERR_MANAGER 1 /* the PLIN manager doesn't run */
#define LIN_ERR_HARDWARE 2
#define LIN_ERR_CLIENT 3
#define LIN_ERR_PARAMETER 4

enum value_kind { U32, TEXT, VERSION };

struct param_key
{
    uint16_t code;
    const char *key;
    enum value_kind kind;
};

static const struct param_key hardware_params[] = {
    {2, "hwtype", U32}, {32, "bus", U32}, {33, "slot", U32}, {50, "deviceid", U32}, {127, "fd", U32},
    {128, "ip", TEXT}, {129, "channels", U32}, {130, "partno", TEXT}, {201, "firmware", VERSION}, {0, NULL, U32}};
static const struct param_key client_params[] = {{142, "pid", U32}, {2048, "channel", U32}, {0, NULL, U32}};

#pragma pack(push, 1)
struct param_header
{
    uint16_t size;
    uint16_t type;
    uint32_t objclass;
    uint32_t objhandle;
};

struct available_hardware
{
    uint32_t device;
    uint8_t hw;
    char name[33];
    uint32_t subtype;
    uint32_t channel;
    uint32_t reserved;
};
#pragma pack(pop)

/* as Driver.InternIoCtl_WriteRegistry lays it out */
struct write_registry
{
    uint32_t result;
    uint16_t key_length;
    uint16_t key[1024];
    uint16_t value_name_length;
    uint16_t value_name[255];
    uint32_t value_type;
    uint32_t value_length;
    uint8_t value[1024];
};

static _Thread_local char lines[MAX_LINES][LINE_SIZE]; /* each thread reads the machine on its own */
static _Thread_local int line_count;

static int load(void)
{
    const char *path = getenv("PEAK_STUB_MACHINE");
    FILE *file = path ? fopen(path, "r") : NULL;
    line_count = 0;
    if (!file)
        return 0;
    while (line_count < MAX_LINES && fgets(lines[line_count], LINE_SIZE, file))
    {
        lines[line_count][strcspn(lines[line_count], "\r\n")] = 0;
        line_count++;
    }
    fclose(file);
    return 1;
}

static void save(void)
{
    FILE *file = fopen(getenv("PEAK_STUB_MACHINE"), "w");
    if (!file)
        return;
    for (int i = 0; i < line_count; i++)
        fprintf(file, "%s\n", lines[i]);
    fclose(file);
}

static int is_kind(int i, const char *kind)
{
    size_t length = strlen(kind);
    return strncmp(lines[i], kind, length) == 0 && (lines[i][length] == ' ' || lines[i][length] == 0);
}

/* finds the value of a field: its start, and its length in *length; NULL where the line has none */
static const char *find_field(int i, const char *key, size_t *length)
{
    const char *p = strchr(lines[i], ' ');
    size_t key_length = strlen(key);
    while (p)
    {
        while (*p == ' ' || *p == ';')
            p++;
        if (strncmp(p, key, key_length) == 0 && p[key_length] == '=')
        {
            const char *value = p + key_length + 1;
            *length = strcspn(value, ";");
            while (*length && value[*length - 1] == ' ')
                (*length)--;
            return value;
        }
        p = strchr(p, ';');
    }
    return NULL;
}

static int field(int i, const char *key, char *out, size_t size)
{
    size_t length;
    const char *value = find_field(i, key, &length);
    if (!value)
        return 0;
    if (length >= size)
        length = size - 1;
    memcpy(out, value, length);
    out[length] = 0;
    return 1;
}

static long number(int i, const char *key, long fallback)
{
    char value[64];
    return field(i, key, value, sizeof value) ? strtol(value, NULL, 0) : fallback;
}

static void set_field(int i, const char *key, const char *value)
{
    char line[LINE_SIZE];
    size_t length;
    const char *old = find_field(i, key, &length);
    if (old)
        snprintf(line, sizeof line, "%.*s%s%s", (int)(old - lines[i]), lines[i], value, old + length);
    else
        snprintf(line, sizeof line, "%s%s%s=%s", lines[i], strchr(lines[i], ' ') ? "; " : " ", key, value);
    strcpy(lines[i], line);
}

static void remove_line(int i)
{
    memmove(lines[i], lines[i + 1], (size_t)(line_count - i - 1) * LINE_SIZE);
    line_count--;
}

/* PcanDevice of a record's "device" field */
static uint32_t device_of(int i)
{
    static const char *names[] = {"none", "pccard", "pci", "usb", "lan", "virtual", "dci"};
    char value[16];
    if (field(i, "device", value, sizeof value))
        for (uint32_t d = 0; d < sizeof names / sizeof names[0]; d++)
            if (strcmp(value, names[d]) == 0)
                return d;
    return 7;
}

static int find(const char *kind, uint32_t device, long handle)
{
    for (int i = 0; i < line_count; i++)
        if (is_kind(i, kind) && (device == UINT32_MAX || device_of(i) == device) && number(i, "handle", -1) == handle)
            return i;
    return -1;
}

static int find_driver(uint32_t device)
{
    for (int i = 0; i < line_count; i++)
        if (is_kind(i, "driver") && device_of(i) == device)
            return i;
    return -1;
}

static int find_kind(const char *kind)
{
    for (int i = 0; i < line_count; i++)
        if (is_kind(i, kind))
            return i;
    return -1;
}

static int version_of(int i, const char *key, unsigned parts[3])
{
    char value[64];
    parts[0] = parts[1] = parts[2] = 0;
    return field(i, key, value, sizeof value) ? sscanf(value, "%u.%u.%u", &parts[0], &parts[1], &parts[2]) : 0;
}

static void copy_text(char *out, size_t size, const char *text)
{
    snprintf(out, size, "%s", text);
}

/* ---- PcanApi.dll ---- */

uint32_t PCAN_GetAvailableHardware(uint32_t filter, struct available_hardware *hardware, uint32_t max, uint32_t *count)
{
    uint32_t found = 0;
    load();
    for (int i = 0; i < line_count; i++)
    {
        if (!is_kind(i, "can") || (filter != 0 && device_of(i) != filter))
            continue;
        if (hardware && found < max)
        {
            struct available_hardware *entry = &hardware[found];
            memset(entry, 0, sizeof *entry);
            entry->device = device_of(i);
            entry->hw = (uint8_t)number(i, "handle", 0);
            field(i, "name", entry->name, sizeof entry->name);
            entry->subtype = (uint32_t)number(i, "subtype", 0);
            entry->channel = (uint32_t)number(i, "channel", 1);
        }
        found++;
    }
    *count = (hardware && found > max) ? max : found;
    return ERR_OK;
}

uint32_t PCAN_GetParam(uint32_t device, uint8_t *buffer)
{
    struct param_header *header = (struct param_header *)buffer;
    const struct param_key *params;
    int i;
    if (!load())
        return ERR_NODRIVER;
    if (header->objclass == CLASS_HARDWARE)
    {
        params = hardware_params;
        i = find("can", device, header->objhandle);
    }
    else if (header->objclass == CLASS_CLIENT)
    {
        params = client_params;
        i = find("client", device, header->objhandle);
    }
    else
        return ERR_ILLPARAMTYPE;
    if (i < 0)
        return ERR_ILLHANDLE;

    for (; params->key; params++)
    {
        if (params->code != header->type)
            continue;
        uint8_t *value = buffer + sizeof *header;
        if (params->kind == TEXT)
            return field(i, params->key, (char *)value, 256) ? ERR_OK : ERR_ILLPARAMTYPE;
        if (params->kind == VERSION)
        {
            unsigned parts[3];
            uint32_t version[5] = {0};
            if (!version_of(i, params->key, parts))
                return ERR_ILLPARAMTYPE;
            version[0] = parts[0];
            version[1] = parts[1];
            version[2] = parts[2];
            memcpy(value, version, sizeof version);
            return ERR_OK;
        }
        long number_value = number(i, params->key, -1);
        if (number_value < 0)
            return ERR_ILLPARAMTYPE;
        uint32_t u32 = (uint32_t)number_value;
        memcpy(value, &u32, sizeof u32);
        return ERR_OK;
    }
    return ERR_ILLPARAMTYPE;
}

/* sets the device id of a hardware: on each of its channels */
uint32_t PCAN_SetParam(uint32_t device, const uint8_t *buffer)
{
    const struct param_header *header = (const struct param_header *)buffer;
    char name[64], old_id[32], other[64], new_id[32];
    uint32_t value;
    if (!load())
        return ERR_NODRIVER;
    int i = find("can", device, header->objclass == CLASS_HARDWARE ? (long)header->objhandle : -1);
    if (i < 0)
        return ERR_ILLHANDLE;
    if (header->type != 50 || !field(i, "deviceid", old_id, sizeof old_id))
        return ERR_ILLPARAMTYPE;

    memcpy(&value, buffer + sizeof *header, sizeof value);
    snprintf(new_id, sizeof new_id, "%u", value);
    field(i, "name", name, sizeof name);
    for (int j = 0; j < line_count; j++)
    {
        char id[32];
        if (is_kind(j, "can") && device_of(j) == device && field(j, "name", other, sizeof other) &&
            strcmp(other, name) == 0 && field(j, "deviceid", id, sizeof id) && strcmp(id, old_id) == 0)
            set_field(j, "deviceid", new_id);
    }
    save();
    return ERR_OK;
}

uint32_t PCAN_GetHwParam(uint32_t device, uint8_t hardware, uint32_t parameter, uint8_t *buffer, uint32_t size)
{
    unsigned parts[3];
    if (!load())
        return ERR_NODRIVER;
    int i = find("can", device, hardware);
    if (i < 0)
        return ERR_ILLHANDLE;
    if (parameter != HWPARAM_FIRMWARE_REVISION || size < 4 || version_of(i, "firmware", parts) < 3)
        return ERR_ILLPARAMTYPE;
    uint32_t revision = parts[2];
    memcpy(buffer, &revision, sizeof revision);
    return ERR_OK;
}

/* the text of a UTF-16 registry string, as ASCII */
static void narrow(const uint8_t *text, size_t characters, char *out, size_t size)
{
    size_t n = 0;
    for (; n < characters && n + 1 < size; n++)
        out[n] = (char)text[2 * n];
    out[n] = 0;
}

uint32_t PCAN_InternIoctl(uint32_t device, uint32_t function, uint8_t handle, const uint8_t *in, uint32_t in_size,
                          uint8_t *out, uint32_t out_size, uint32_t *returned)
{
    if (!load())
        return ERR_NODRIVER;
    if (function == IOCTL_READ_PCI_REGISTER && in_size >= 20 && out_size >= 20)
    {
        int i = find("can", device, handle);
        if (i < 0)
            return ERR_ILLHANDLE;
        uint32_t address, value;
        long product = number(i, "productid", -1);
        memcpy(&address, in + 8, sizeof address);
        if (product < 0 || (address != 0x40 && address != 0x41))
            return ERR_ILLPARAMTYPE;
        value = address == 0x40 ? (uint32_t)(product & 0xFF) : (uint32_t)((product >> 8) & 0xFF);
        memcpy(out, in, 20);
        memcpy(out + 16, &value, sizeof value);
        *returned = 20;
        return ERR_OK;
    }
    if (function == IOCTL_WRITE_REGISTRY && in_size >= sizeof(struct write_registry))
    {
        const struct write_registry *request = (const struct write_registry *)in;
        char value_name[256], value[512];
        if (find_driver(device) < 0)
            return ERR_NODRIVER;
        narrow((const uint8_t *)request->value_name, request->value_name_length, value_name, sizeof value_name);
        if (strcmp(value_name, "Device") == 0)
        {
            int i = find_kind("active");
            narrow(request->value, request->value_length / 2, value, sizeof value);
            if (i < 0 && line_count < MAX_LINES)
                copy_text(lines[i = line_count++], LINE_SIZE, "active");
            if (i >= 0)
                set_field(i, "name", value);
            save();
        }
        *returned = 0;
        return ERR_OK;
    }
    return ERR_UNKNOWN;
}

uint32_t PCAN_GetDeviceName(char *name, uint64_t size)
{
    load();
    int i = find_kind("active");
    return (i >= 0 && field(i, "name", name, (size_t)size)) ? ERR_OK : ERR_UNKNOWN;
}

uint32_t PCAN_OpenDevice(uint32_t device)
{
    load();
    return find_driver(device) >= 0 ? ERR_OK : ERR_NODRIVER;
}

uint32_t PCAN_CloseDevice(uint32_t device)
{
    load();
    return find_driver(device) >= 0 ? ERR_OK : ERR_NODRIVER;
}

uint32_t PCAN_VersionInfo(uint32_t device, char *text, uint16_t size)
{
    load();
    int i = find_driver(device);
    if (i < 0)
        return ERR_NODRIVER;
    return field(i, "version", text, size) ? ERR_OK : ERR_UNKNOWN;
}

uint32_t PCAN_RemoveClient(uint32_t device, uint8_t client)
{
    load();
    int i = find("client", device, client);
    if (i < 0)
        return ERR_ILLHANDLE;
    remove_line(i);
    save();
    return ERR_OK;
}

/* ---- PCANBasic.dll ---- */

/* PCAN-Basic channel of the n-th (1-based) channel of a kind */
static uint16_t basic_channel(uint32_t device, unsigned n)
{
    switch (device)
    {
    case 2: return (uint16_t)(n <= 8 ? 0x40 + n : 0x400 + n);
    case 3: return (uint16_t)(n <= 8 ? 0x50 + n : 0x500 + n);
    default: return (uint16_t)(0x800 + n);
    }
}

uint32_t CAN_GetValue(uint16_t channel, uint8_t parameter, void *buffer, uint32_t size)
{
    unsigned seen[8] = {0};
    uint32_t count = 0;
    (void)channel;
    load();
    if (parameter != BASIC_ATTACHED_CHANNELS_COUNT && parameter != BASIC_ATTACHED_CHANNELS)
        return BASIC_ERR_ILLPARAMTYPE;
    for (int i = 0; i < line_count; i++)
    {
        uint32_t device = device_of(i);
        if (!is_kind(i, "can") || (device != 2 && device != 3 && device != 4))
            continue;
        seen[device]++;
        if (parameter == BASIC_ATTACHED_CHANNELS && (count + 1) * sizeof(uint16_t) <= size)
            ((uint16_t *)buffer)[count] = basic_channel(device, seen[device]);
        count++;
    }
    if (parameter == BASIC_ATTACHED_CHANNELS_COUNT && size >= sizeof count)
        memcpy(buffer, &count, sizeof count);
    return 0;
}

/* ---- PLinApi.dll ---- */

static int lin_hardware(uint16_t hardware, int *i)
{
    if (!load() || find_kind("linmanager") < 0)
        return LIN_ERR_MANAGER;
    *i = find("lin", UINT32_MAX, hardware);
    return *i < 0 ? LIN_ERR_HARDWARE : 0;
}

int32_t LIN_RegisterClient(const char *name, void *window, uint8_t *client)
{
    char line[LINE_SIZE];
    long handle = 1;
    (void)window;
    if (!load() || find_kind("linmanager") < 0)
        return LIN_ERR_MANAGER;
    while (find("linclient", UINT32_MAX, handle) >= 0)
        handle++;
    if (line_count >= MAX_LINES)
        return LIN_ERR_CLIENT;
    snprintf(line, sizeof line, "linclient handle=%ld; name=%s", handle, name);
    copy_text(lines[line_count++], LINE_SIZE, line);
    save();
    *client = (uint8_t)handle;
    return 0;
}

int32_t LIN_GetAvailableHardware(uint16_t *handles, uint16_t size, int32_t *count)
{
    *count = 0;
    if (!load() || find_kind("linmanager") < 0)
        return LIN_ERR_MANAGER;
    for (int i = 0; i < line_count; i++)
    {
        if (!is_kind(i, "lin"))
            continue;
        if ((uint32_t)(*count + 1) * sizeof(uint16_t) <= size)
            handles[*count] = (uint16_t)number(i, "handle", 0);
        (*count)++;
    }
    return 0;
}

int32_t LIN_GetHardwareParam(uint16_t hardware, uint16_t parameter, void *buffer, uint16_t size)
{
    static const char *keys[] = {NULL, NULL, "device", "channel", "type", NULL, "id"};
    int i, error = lin_hardware(hardware, &i);
    if (error)
        return error;
    if (parameter == LIN_NAME)
        return field(i, "name", buffer, size) ? 0 : LIN_ERR_PARAMETER;
    if (parameter == LIN_FIRMWARE && size >= 4 * sizeof(int16_t))
    {
        unsigned parts[3];
        int16_t version[4] = {0};
        if (!version_of(i, "firmware", parts))
            return LIN_ERR_PARAMETER;
        for (int p = 0; p < 3; p++)
            version[p] = (int16_t)parts[p];
        memcpy(buffer, version, sizeof version);
        return 0;
    }
    if (parameter < sizeof keys / sizeof keys[0] && keys[parameter] && size >= sizeof(int32_t))
    {
        int32_t value = (int32_t)number(i, keys[parameter], 0);
        memcpy(buffer, &value, sizeof value);
        return 0;
    }
    return LIN_ERR_PARAMETER;
}

int32_t LIN_SetHardwareParam(uint8_t client, uint16_t hardware, uint16_t parameter, const void *buffer, uint16_t size)
{
    char value[32];
    int32_t id;
    int i, error = lin_hardware(hardware, &i);
    if (error)
        return error;
    if (find("linclient", UINT32_MAX, client) < 0)
        return LIN_ERR_CLIENT;
    if (parameter != LIN_ID_NUMBER || size < sizeof id)
        return LIN_ERR_PARAMETER;
    memcpy(&id, buffer, sizeof id);
    snprintf(value, sizeof value, "%d", id);
    set_field(i, "id", value);
    save();
    return 0;
}

/* the hardware would blink its LED: the machine counts it in "identified" */
int32_t LIN_IdentifyHardware(uint16_t hardware)
{
    char value[32];
    int i, error = lin_hardware(hardware, &i);
    if (error)
        return error;
    snprintf(value, sizeof value, "%ld", number(i, "identified", 0) + 1);
    set_field(i, "identified", value);
    save();
    return 0;
}

int32_t LIN_GetVersionInfo(char *text, uint16_t size)
{
    int i;
    if (!load() || (i = find_kind("linmanager")) < 0)
        return LIN_ERR_MANAGER;
    return field(i, "version", text, size) ? 0 : LIN_ERR_PARAMETER;
}

/* ---- kernel32.dll ---- */

/* this process runs natively: the native machine is the "system" record's, else this machine's own architecture */
int32_t IsWow64Process2(void *process, uint16_t *process_machine, uint16_t *native_machine)
{
    struct utsname name;
    char machine[16];
    int i;
    (void)process;
    if (uname(&name) != 0)
        return 0;
    *process_machine = 0;
    if (load() && (i = find_kind("system")) >= 0 && field(i, "machine", machine, sizeof machine))
        *native_machine = strcmp(machine, "x64") == 0 ? 0x8664 : strcmp(machine, "arm64") == 0 ? 0xAA64 : 0x14C;
    else if (strcmp(name.machine, "x86_64") == 0)
        *native_machine = 0x8664;
    else if (strcmp(name.machine, "aarch64") == 0)
        *native_machine = 0xAA64;
    else
        *native_machine = 0x14C;
    return 1;
}
