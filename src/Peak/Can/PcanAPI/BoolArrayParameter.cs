namespace Peak.Can.PcanApi
{
    /// <summary>
    /// Parameters of flag list value, each with the code of its PCAN_PARAM_ entry
    /// </summary>
    public enum BoolArrayParameter : ushort
    {
        NetClients = PcanApi.Parameter.PCAN_PARAM_NETCLIENTS,
        ClientNets = PcanApi.Parameter.PCAN_PARAM_CLNETS
    }
}
