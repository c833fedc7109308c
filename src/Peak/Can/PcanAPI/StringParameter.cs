namespace Peak.Can.PcanApi
{
    /// <summary>
    /// Parameters of text value, each with the code of its PCAN_PARAM_ entry
    /// </summary>
    public enum StringParameter : ushort
    {
        NetClients = PcanApi.Parameter.PCAN_PARAM_NETCLIENTS,
        ClientNets = PcanApi.Parameter.PCAN_PARAM_CLNETS,
        IpAddress = PcanApi.Parameter.PCAN_PARAM_IPADDRESS,
        PartNumber = PcanApi.Parameter.PCAN_PARAM_PARTNO
    }
}
