/*
 * Data-contract types that carry SNMP status. There is one record per client, holding its address,
 * version, message count and last message time. A name, description, type and value row describes
 * a single value. The agent summary holds the port as text, an enabled flag, error text, the
 * engine ID bytes and the client list. They hold data only and have no behavior.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace qualelia.HD.Common.Status
{
  [DataContract]
  public class SnmpClientInfo
  {
    [DataMember()]      
    string address;
    [DataMember()]
    string version;
    [DataMember()]
    UInt32 messageCount;
    [DataMember()]
    DateTime lastMessageDate;

    public string Address { get => address; set => address = value; }
    public string Version { get => version; set => version = value; }
    public uint MessageCount { get => messageCount; set => messageCount = value; }
    public DateTime LastMessageDate { get => lastMessageDate; set => lastMessageDate = value; }
  }

  [DataContract]
  public class SnmpValue
  {
    [DataMember()]
    public string Name;
    [DataMember()]
    public string Description;
    [DataMember()]
    public string Type;
    [DataMember()]
    public string Value;
  }

  [DataContract]
  public class SnmpInfo
  {
    [DataMember()]
    public string Port;
    [DataMember()]
    public Boolean Enabled;
    [DataMember()]
    public string Error;
    [DataMember()]
    public byte[] EngineID;
    [DataMember()]
    public List<SnmpClientInfo> Clients;
  }
}
