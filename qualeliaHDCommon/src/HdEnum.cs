/*
 * Enums shared by HD code: a bit-flag filter for registry change notification whose values combine
 * (Key | Value = 5), plus SNMP security choices.
 */
using System;
using System.Xml.Serialization;

namespace qualelia.HD.Common
{
    [Flags()]
    public enum RegChangeNotifyFilter
    {
        Key = 1,
        Attribute = 2,
        Value = 4,
        Security = 8,
    }

    public enum SnmpAuthentication
    {
        Md5 = 0,
        Sha = 1,
    }

    public enum SnmpEncryption
    {
        None = 0,
        Des = 1,
        Aes128 = 2,
    }
}
