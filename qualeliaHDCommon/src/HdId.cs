using System;
using System.Collections.Generic;
using System.Linq;

namespace qualelia.HD.Common
{
    /// <summary>
    /// Builds and parses text ids of the form "{hd:server\store\type}subId", e.g.
    /// "{hd:srv\st\a~}Sig1" for an analog average. Parsers find the parts by the first two
    /// backslashes and the last '}', so store names and type codes must not contain those
    /// characters. IgnoreServerName is static for the whole process. When it is set, builders write
    /// "{hd:\st\...}" and the buffer-id parsers strip the server from their input, so both sides
    /// match.
    /// </summary>
    public static class HdId
    {
        /// this controls whether or not the store id is ignored when building/parsing hdids
        /// for well-known clients that's normally not required, because these clients want to work within their local store
        /// but for our analysis tools where we let the user choose the stores, this is not possible
        public static bool IgnoreServerName = false;

        #region Private variables

        // See GetId(). The index determines the corresponding Logical Type.
        private static readonly string[] LogicalTypeId =
        {
            "a",    // Analog measurement           // index 0  Analog
            "d",    // Digital measurement          // 1        Digital
            "t",    // Text message                 // 2        Text
            null,   // Vector message               // 3        Vector (not defined here)
            "e",    // Event                        // 4        Event
            "la",   // Analog length measurement    // 5        LengthAnalog
            "ld",   // Digital length measurement   // 6        LengthDigital
            "lt",   // Length text message          // 7        LengthText
            null,   // Length vector message        // 8        LengthVector (not defined here)
            "c",    // Camera message               // 9        Camera
            null,   //                              // 10       LengthCamera ? (not defined here)
            "de",   // Dynamic event                // 11       Dynamic event
            "tp",   // TimePeriod                   // 12       Time period store
        };

        // See GetId(). The index determines the corresponding Aggregate.
        private static readonly string[] AggregateId =
        {
			"~",    //Average
			"-",    //Minimum
			"+",    //Maximum
			"%",    //Curves (vectors)
			"|",    //Edge Count
        };
        #endregion

        #region HdId checker

        /// <summary>
        /// Checks whether the String id represents a valid HdId.
        /// </summary>
        /// <param name="id"> String to be checked </param>
        /// <returns> True if the String parameter represents a HdId, false otherwise. </returns>
        public static bool IsHdId(string id)
        {
            // A null id, or one without the "{hd:" prefix, is not an id. With the server omitted,
            // the first backslash directly follows "{hd:". The search then continues past it for
            // the store separator and a '}' after that. Only this structure is checked, not the
            // type code: "{hd:\st\}" passes, "{hd:srv\st}Sig1" does not.
            if (id != null && id.StartsWith("{hd:"))
            {
                // First backslash after server name, note unparsed ids might start with {hd:\\ (so double check not -1)
                int firstIndex = id.IndexOf('\\');
                if (firstIndex >= 0)
                {
                    // Second backslash after store name
                    firstIndex = id.IndexOf('\\', firstIndex + 1);
                    if (firstIndex >= 0)
                    {
                        // Closing '}' after type id
                        firstIndex = id.IndexOf('}', firstIndex + 1);
                        if (firstIndex >= 0)
                            return true;
                    }
                }
            }
            return false;
        }

        #endregion

        #region HdId creators
        /// <summary>
        /// Creates a HdId for HdReaderSignals
        /// </summary>
        /// <param name="store"> Store that contains the HdReaderSignal. </param>
        /// <param name="signal"> Signal for which the HdId has to be created. </param>
        /// <param name="aggregate"> Selected aggregate </param>
        /// <returns> String hdId for the signal. An empty String is returned if an internal error occurred. </returns>
        public static String GetId(HdReaderStore store, HdReaderSignal signal, HdSignalAggregate aggregate)
        {
            return GetId(store.Id.ServerHost, store.Id.StoreName, signal, aggregate);
        }
        /// <summary>
        /// Creates a HdId for HdReaderSignals
        /// </summary>
        /// <param name="serverHost"> store ServerHost. </param>
        /// <param name="storeName"> Store that contains the HdReaderSignal. </param>
        /// <param name="signal"> Signal for which the HdId has to be created. </param>
        /// <param name="aggregate"> Selected aggregate </param>
        /// <returns> String hdId for the signal. An empty String is returned if an internal error occurred. </returns>
        public static String GetId(string serverHost, string storeName, HdReaderSignal signal, HdSignalAggregate aggregate)
        {
            string hdId;
            // The numeric value of signal.Type indexes LogicalTypeId directly, so the table order
            // must follow the LogicalType numbering. A value beyond the last entry throws
            // IndexOutOfRangeException.
            string logicalTypeId = LogicalTypeId[(int)signal.Type];
            // If the signal is Time..., build an HdId from the LogicalType and Aggregate
            if (signal.Type == LogicalType.TimeAnalog
                || signal.Type == LogicalType.TimeDigital
                || signal.Type == LogicalType.TimeCamera)
            {
                // Only these three time types get the aggregate character, e.g. "a" with Average
                // becomes "a~". The numeric value of aggregate indexes AggregateId.
                logicalTypeId += AggregateId[(int)aggregate];
            }

            // If the signal is Length... include the location in the HdId.
            if (signal.Type == LogicalType.LengthAnalog
                || signal.Type == LogicalType.LengthDigital)
            {
                // Length ids put the location as an extra segment before the type and carry no
                // aggregate, e.g. "{hd:srv\st\1.loc\la}Sig1". The cast throws InvalidCastException
                // if signal is not a LengthReaderSignal.
                hdId = "{hd:" + (IgnoreServerName ? "" : serverHost) + "\\" + storeName + "\\" + ((LengthReaderSignal)signal).Location
                    + "\\" + logicalTypeId + "}"
                    + signal.Id;
            }
            // Build the HdId, and return it.
            else
            {
                hdId = "{hd:" + (IgnoreServerName ? "" : serverHost) + "\\" + storeName + "\\" + logicalTypeId + "}" + signal.Id;
            }

            return hdId;
        }
        /// <summary>
        /// get HdId of store
        /// </summary>
        /// <param name="serverHost"></param>
        /// <param name="storeName"></param>
        /// <returns></returns>
        public static string GetStoreId(string serverHost, string storeName)
        {
            // Store id with an empty type code, "{hd:srv\st\}", which still passes IsHdId.
            return "{hd:" + (IgnoreServerName ? "" : serverHost) + "\\" + storeName + "\\}";
        }
        /// <summary>
        /// create Time buffer id for a specified sub-id
        /// </summary>
        /// <param name="store"> Store where the signal belongs to </param>
        /// <param name="signal"> </param>
        /// <returns></returns>
        public static string GetTimeBufferId(HdReaderStore store, TimeReaderSignal signal)
        {
            return GetTimeBufferId(store.Id.ServerHost, store.Id.StoreName, signal.Id);
        }
        /// <summary>
        /// create Time buffer id from serverHost, storeName and signalid
        /// </summary>
        /// <param name="serverHost"> Store where the signal belongs to </param>
        /// <param name="storeName"> Store where the signal belongs to </param>
        /// <param name="subId"></param>
        /// <returns></returns>
        public static string GetTimeBufferId(string serverHost, string storeName, string subId)
        {
            // Has only one backslash, "{hd:srv\st}Sig1". It therefore fails IsHdId, and the string
            // overload of GetTimeBufferId returns it unchanged.
            string bufId = "{hd:" + (IgnoreServerName ? "" : serverHost) + "\\" + storeName + "}" + subId;
            return bufId;
        }
        /// <summary>
        /// create buffer Id for a specified hdId
        /// </summary>
        /// <param name="hdId"> Signal-ID </param>
        /// <returns> Buffer-ID </returns>
        public static String GetTimeBufferId(string hdId)
        {
            // Strings that are not hd ids come back unchanged. The server is removed first so the
            // result equals what the other overloads build under the same setting.
            if (!IsHdId(hdId))
                return hdId;

            if (IgnoreServerName)
                hdId = RemoveServerName(hdId);

            int firstIndex = hdId.IndexOf('\\');

            // Second backslash after server name
            firstIndex = hdId.IndexOf('\\', firstIndex + 1);

            // Closing '}' of type id, note last '}' is closing store part
            int lastIndex = hdId.IndexOf('}', firstIndex + 1);

            // Drops everything from the second backslash up to the first '}' after it, i.e. the
            // type code and any location. "{hd:srv\st\a~}Sig1" and "{hd:srv\st\1.loc\la}Sig1" both
            // become "{hd:srv\st}Sig1".
            return hdId.Remove(firstIndex, lastIndex - firstIndex);
        }

        /// <summary>
        /// create time vector Id for a specified vector name
        /// </summary>
        /// <param name="store"> Store where the vector belongs to </param>
        /// <param name="vectorName"> Name of vector </param>
        /// <param name="aggregate"></param>
        /// <returns></returns>
        public static string GetTimeVectorId(HdReaderStore store, string vectorName,
            HdSignalAggregate aggregate)
        {
            return GetTimeVectorId(store.Id.ServerHost, store.Id.StoreName, vectorName, aggregate);
        }
        /// <summary>
        /// create time vector Id for a specified vector name
        /// </summary>
        /// <param name="serverHost"> Store where the vector belongs to </param>
        /// <param name="storeName"> Store where the vector belongs to </param>
        /// <param name="vectorName"> Name of vector </param>
        /// <param name="aggregate"></param>
        /// <returns></returns>
        public static string GetTimeVectorId(string serverHost, string storeName, string vectorName,
            HdSignalAggregate aggregate)
        {
            // Only Curves yields "v%", the one time vector code IsVectorId accepts. Other
            // aggregates give codes such as "v~".
            string vectorId = "v" + AggregateId[(int)aggregate];
            string hdVectorId = "{hd:" + (IgnoreServerName ? "" : serverHost) + "\\"
                + storeName + "\\" + vectorId + "}" + vectorName;
            return hdVectorId;
        }
        /// <summary>
        ///  get time vector name from a specified hdid
        /// </summary>
        /// <param name="hdId"> signal id </param>
        /// <returns> "" if not vector id
        ///           vector name if vector id
        /// </returns>
        public static string GetTimeVectorName(string hdId)
        {
            if (!IsVectorId(hdId))
                return string.Empty;

            // The name is everything after the first '}', so it may itself contain '}' or
            // backslashes.
            int firstIndex = hdId.IndexOf("}") + 1;
            String vectorName = hdId.Substring(firstIndex);
            return vectorName;
        }
        public static string GetTimeVectorNameWithoutModuleNo(string hdId)
        {
            string vectorName = GetTimeVectorName(hdId);
            if (vectorName == string.Empty)
                return vectorName;
            // Expects exactly "number name" with one space. "3 Speed" gives "Speed", while "3
            // Front Speed" or a name without a space gives "".
            string[] names = vectorName.Split(new char[] { ' ' });
            if (names.Length != 2)
                return string.Empty;
            return names[1];
        }
        /// <summary>
        /// create time module Id for a specified module name
        /// </summary>
        /// <param name="serverHost"> Store where the signal belongs to </param>
        /// <param name="storeName"> Store where the signal belongs to </param>
        /// <param name="moduleId"> Module-id </param>
        /// <returns></returns>
        public static string GetTimeModuleId(string serverHost, string storeName, string moduleId)
        {
            // Cuts a "number. text" label down to the number, so "12. Gearbox" becomes "12". A ".
            // " at position 0 is kept.
            int firstIndex = moduleId.IndexOf(". ");
            if (firstIndex > 0)
                moduleId = moduleId.Substring(0, firstIndex);

            // The "MOD" type code is what IsVectorModuleId looks for.
            string hdId = "{hd:" + (IgnoreServerName ? "" : serverHost) + "\\" + storeName + "\\MOD}" + moduleId;
            return hdId;
        }
        /// <summary>
        /// create time group Id for a specified group name
        /// </summary>
        /// <param name="serverHost"> Store where the signal belongs to </param>
        /// <param name="storeName"> Store where the signal belongs to </param>
        /// <param name="groupId"> Group-id </param>
        /// <returns></returns>
        public static string GetTimeGroupId(string serverHost, string storeName, string groupId)
        {
            string hdId = "{hd:" + (IgnoreServerName ? "" : serverHost) + "\\" + storeName + "\\GRP}" + groupId;
            return hdId;
        }
        /// <summary>
        /// create length buffer Id for a specified hdid
        /// </summary>
        /// <param name="hdId"> signal id </param>
        /// <returns> buffer id </returns>
        public static string GetLengthBufferId(string hdId)
        {
            if (!IsHdId(hdId))
                return hdId;

            if (IgnoreServerName)
                hdId = RemoveServerName(hdId);
            // Cuts at the last backslash and closes the brace, so "{hd:srv\st\1.loc\la}Sig1"
            // becomes "{hd:srv\st\1.loc}". Store and location are kept; type and signal are
            // dropped. A sub id containing a backslash moves the cut into the sub id.
            int firstIndex = hdId.LastIndexOf('\\');
            return hdId.Remove(firstIndex) + "}";
        }
        /// <summary>
        /// create length vector Id for a specified vector name
        /// </summary>
        /// <param name="store"> Store where the vector belongs to </param>
        /// <param name="location"> length </param>
        /// <param name="vectorName"> vector name </param>
        /// <returns> vector id </returns>
        public static string GetLengthVectorId(HdReaderStore store, String location, String vectorName)
        {
            return GetLengthVectorId(store.Id.ServerHost, store.Id.StoreName, location, vectorName);
        }
        /// <summary>
        /// create length vector Id for a specified vector name
        /// </summary>
        /// <param name="serverHost"> store server</param>
        /// <param name="storeName"> Store where the vector belongs to </param>
        /// <param name="location"> length </param>
        /// <param name="vectorName"> vector name </param>
        /// <returns> vector id </returns>
        public static String GetLengthVectorId(string serverHost, string storeName, String location, String vectorName)
        {
            // Same layout as length signal ids, with the fixed type code "lv" after the location.
            string hdVectorId = "{hd:" + (IgnoreServerName ? "" : serverHost) + "\\" + storeName + "\\" + location + "\\lv}" + vectorName;
            return hdVectorId;
        }

        /// <summary>
        /// create HdId for events
        /// </summary>
        /// <param name="serverHost"></param>
        /// <param name="storeName"></param>
        /// <param name="subId"> { .e }subId\subsubId taken from eventrecord.textdata</param>
        /// <returns></returns>
        public static String GetEventId(string serverHost, string storeName, string subId)
        {
            // A sub id containing "[2:" selects the dynamic event code "de" (index 11). Any other
            // sub id gets the plain event code "e" (index 4).
            string eventId = subId.Contains("[2:") ? LogicalTypeId[11] : LogicalTypeId[4];

            string hdIdEvent = "{hd:" + (IgnoreServerName ? "" : serverHost) + "\\" + storeName + "\\" + eventId + "}" + subId;
            return hdIdEvent;
        }
        /// <summary>
        /// create HdId for event fields
        /// </summary>
        /// <param name="serverHost"></param>
        /// <param name="storeName"></param>
        /// <param name="subId"> { .e }subId\subsubId taken from eventrecord.textdata</param>
        /// <param name="isFloat"></param>
        /// <param name="field"> name of the event field</param>
        /// <returns></returns>
        public static String GetEventFieldId(string serverHost, string storeName, string subId, bool isFloat, string field)
        {
            // The field tag goes after the sub id: "\ff_" for float fields, "\tf_" for text
            // fields. GetType, GetEventFieldName and StripEventField search for these same tags.
            return GetEventId(serverHost, storeName, subId) + (isFloat ? @"\ff_" : @"\tf_") + field;
        }
        /// <summary>
        /// create asterisk HdId for a store
        /// </summary>
        /// <param name="serverHost"></param>
        /// <param name="storeName"></param>
        /// <returns></returns>
        public static string GetAsteriskId(string serverHost, string storeName)
        {
            // The store id followed by "[*]". IsAsteriskId tests for exactly this ending.
            string hdId = "{hd:" + (IgnoreServerName ? "" : serverHost) + "\\" + storeName + "\\}[*]";
            return hdId;
        }
        /// <summary>
        /// check whether a hdId is an asterisk id
        /// </summary>
        public static bool IsAsteriskId(string hdId)
        {
            return IsHdId(hdId) && hdId.EndsWith(@"\}[*]");
        }
        /// <summary>
        /// create HdId for folders
        /// </summary>
        /// <param name="serverHost"></param>
        /// <param name="storeName"></param>
        public static string GetFolderId(string serverHost, string storeName, String path)
        {
            // Gives "{hd:srv\st\}\path". The "\}\" sequence marks a folder id, and GetFolder
            // returns what follows the first "}\".
            string hdId = "{hd:" + (IgnoreServerName ? "" : serverHost) + "\\" + storeName + "\\}\\" + path;
            return hdId;
        }
        /// <summary>
        /// check whether a hdId is an folder id
        /// </summary>
        public static bool IsFolderId(string hdId)
        {
            return IsHdId(hdId) && hdId.Contains(@"\}\");
        }

        /// <summary>
        /// parse path from folder id
        /// </summary>
        /// <param name="hdId"></param>
        /// <returns></returns>
        public static string GetFolder(string hdId)
        {
            if (!IsFolderId(hdId))
                return "";
            var index = hdId.IndexOf(@"}\") + 2;
            return hdId.Substring(index);
        }

        /// <summary>
        /// Removes the server name from the specified HD-ID
        /// </summary>
        /// <param name="hdId">A HD-ID.</param>
        /// <returns>Resulting HD-ID</returns>
        public static string RemoveServerName(string hdId)
        {
            if (!IsHdId(hdId))
                return hdId;

            int firstIndex = hdId.IndexOf('\\');
            // Removes the characters between "{hd:" (4 characters) and the first backslash, so
            // "{hd:srv\st\a~}X" becomes "{hd:\st\a~}X". An id already without a server is returned
            // as is.
            return hdId.Remove(4, firstIndex - 4);
        }

        /// <summary>
        /// parse last subId from hdId
        /// </summary>
        /// <param name="hdId"></param>
        /// <returns></returns>
        public static string GetSubId(string hdId)
        {
            if (!IsHdId(hdId))
                return "";
            // Everything after the last '}'. For event field ids this includes the field tag; for
            // asterisk ids it is "[*]".
            return hdId.Substring(hdId.LastIndexOf('}') + 1);
        }

        /// <summary>
        /// parse start index of subId from hdId
        /// </summary>
        /// <param name="hdId"></param>
        /// <returns></returns>
        public static int GetSubIdStartIndex(string hdId)
        {
            // Unlike the other parsers, this does not check IsHdId. A string without '}' yields
            // its length, i.e. an empty sub id, and null throws.
            int index = hdId.LastIndexOf('}');
            if (index == -1)
                return hdId.Length;
            return index + 1;
        }

        /// <summary>
        /// remove last subId
        /// </summary>
        /// <param name="hdId"></param>
        /// <returns></returns>
        public static string RemoveSubId(string hdId)
        {
            if (!IsHdId(hdId))
                return hdId;
            // Keeps the id up to and including the last '}'.
            return hdId.Substring(0, hdId.LastIndexOf("}") + 1);
        }

        /// <summary>
        /// parse serverName from hdId
        /// </summary>
        /// <param name="hdId"></param>
        /// <returns></returns>
        public static string GetServerName(string hdId)
        {
            if (!IsHdId(hdId))
                return "";
            // Empty when the id was built with IgnoreServerName.
            var start = 4;
            var end = hdId.IndexOf('\\');
            return hdId.Substring(start, end - start);
        }

        /// <summary>
        /// parse storeName from hdId
        /// </summary>
        /// <param name="hdId"></param>
        /// <returns></returns>
        public static string GetStoreName(string hdId)
        {
            if (!IsHdId(hdId))
                return "";
            // The store is the text between the first and second backslash.
            var start = hdId.IndexOf('\\') + 1;
            var end = hdId.IndexOf('\\', start);
            return hdId.Substring(start, end - start);
        }

        /// <summary>
        /// parse location from hdId
        /// </summary>
        /// <param name="hdId"></param>
        /// <returns></returns>
        public static string GetLocation(string hdId)
        {
            if (!IsHdId(hdId))
                return "";
            int start = hdId.IndexOf('\\') + 1;
            start = hdId.IndexOf('\\', start) + 1;
            // The location is the third segment, between the second and third backslash, so
            // "{hd:srv\st\1.loc\la}Sig1" gives "1.loc". Without a third backslash anywhere in the
            // id the result is "".
            int end = hdId.IndexOf('\\', start);
            if (start < 0 || end < 0)
                return "";
            return hdId.Substring(start, end - start);
        }

        /// <summary>
        /// parse location name from hdId
        /// </summary>
        /// <param name="hdId"></param>
        /// <returns></returns>
        public static string GetLocationName(string hdId)
        {
            string location = GetLocation(hdId);
            // Text after the first '.', trimmed: location "1. front" gives "front". A location
            // without '.' gives "".
            int start = location.IndexOf('.');
            if (start < 0)
                return "";
            return location.Substring(start + 1).Trim();
        }

        /// <summary>
        /// parse event field name from hdId
        /// </summary>
        /// <param name="hdId"></param>
        public static string GetEventFieldName(string hdId)
        {
            var type = GetType(hdId);
            // EventField is tested as a bit mask, so both numeric and text event fields pass.
            if ((type & HdChannelType.EventField) == 0)
                return "";
            string tag = type == HdChannelType.EventNumericField ? @"\ff_" : @"\tf_";
            var start = hdId.IndexOf(tag);
            if (start < 0)
                return "";
            // Skips the four-character tag ("\ff_" or "\tf_"). The first occurrence is used here,
            // while GetType detects the tag with LastIndexOf.
            return hdId.Substring(start + 4).Trim();
        }

        /// <summary>
        /// if eventfield, returns event id, otherwise return hdid
        /// </summary>
        /// <param name="hdId"></param>
        /// <returns></returns>
        public static string StripEventField(string hdId)
        {
            var type = GetType(hdId);
            if ((type & HdChannelType.EventField) == 0)
                return hdId;
            string tag = type == HdChannelType.EventNumericField ? @"\ff_" : @"\tf_";
            var start = hdId.IndexOf(tag);
            if (start < 0)
                return hdId;            
            // Returns the event id without the field part, e.g. "{hd:srv\st\e}sub\ff_x" gives
            // "{hd:srv\st\e}sub".
            return hdId.Substring(0, start);
        }

        /// <summary>
        /// parse HdChannelType from hdId
        /// </summary>
        /// <param name="hdId"></param>
        /// <returns></returns>
        public static HdChannelType GetType(string hdId)
        {
            // Reads the one or two characters before the last '}'. Order matters: single-character
            // tests come before the two-character "l?" and "tp" codes. "de" is kept out of
            // TimeDigital, so dynamic events fall through to Event, and IsDynEvent tells them
            // apart. Codes not listed, such as "MOD", give Unknown.
            int start = -1;
            var res = HdChannelType.Unknown;
            if (IsHdId(hdId))
            {
                start = hdId.LastIndexOf('}');
                // start > 1 keeps start - 2 inside the string.
                if (start > 1)
                {
                    if (hdId[start - 2] == 'a')
                        res = HdChannelType.TimeAnalog;
                    else if (hdId[start - 2] == 'd' && hdId[start - 1] != 'e') //exclude dynamic event
                        res = HdChannelType.TimeDigital;
                    else if (hdId[start - 1] == 't')
                        res = HdChannelType.TimeText;
                    else if (hdId[start - 2] == 'c')
                        res = HdChannelType.TimeCamera;
                    else if (hdId[start - 2] == 'v')
                        res = HdChannelType.TimeVector;
                    else if (hdId[start - 1] == 'e')
                    {
                        res = HdChannelType.Event;
                        //check for event field
                        if (hdId.LastIndexOf(@"\ff_") > 0)
                            res = HdChannelType.EventNumericField;
                        else if (hdId.LastIndexOf(@"\tf_") > 0)
                            res = HdChannelType.EventTextField;
                    }
                    else if (hdId[start - 2] == 'l')
                    {
                        if (hdId[start - 1] == 'a')
                            res = HdChannelType.LengthAnalog;
                        else if (hdId[start - 1] == 'd')
                            res = HdChannelType.LengthDigital;
                        else if (hdId[start - 1] == 'c')
                            res = HdChannelType.LengthCamera;
                        else if (hdId[start - 1] == 'v')
                            res = HdChannelType.LengthVector;
                    }
                    else if (hdId[start - 2] == 't' && hdId[start - 1] == 'p') //time period
                    {
                        res = HdChannelType.TimePeriod;
                        // Field tags are tested in this order and a later match overrides an
                        // earlier one. An id holding both "\nf_" and "\tf_" therefore counts as a
                        // text field.
                        if (hdId.LastIndexOf(@"\" + GetTimePeriodFieldAbbreviation(true, false)) > 0)
                            res = HdChannelType.TimePeriodNumericField;
                        if (hdId.LastIndexOf(@"\" + GetTimePeriodFieldAbbreviation(false, true)) > 0)
                            res = HdChannelType.TimePeriodDigitalField;
                        if (hdId.LastIndexOf(@"\" + GetTimePeriodFieldAbbreviation(false, false)) > 0)
                            res = HdChannelType.TimePeriodTextField;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// parse aggregate from hdId
        /// </summary>
        /// <param name="hdId"></param>
        /// <returns></returns>
        public static HdSignalAggregate GetAggregate(string hdId)
        {
            if (IsHdId(hdId))
            {
                int start = hdId.LastIndexOf('}');
                // Only the character before the last '}' counts. Curves ("%"), no aggregate, and
                // strings that are not hd ids all yield Compound.
                if (hdId[start - 1] == '~')
                    return HdSignalAggregate.Average;
                else if (hdId[start - 1] == '+')
                    return HdSignalAggregate.Maximum;
                else if (hdId[start - 1] == '-')
                    return HdSignalAggregate.Minimum;
                else if (hdId[start - 1] == '|')
                    return HdSignalAggregate.EdgeCount;
            }
            return HdSignalAggregate.Compound;
        }


        /// <summary>
        /// check whether hdid is a dynamic event
        /// </summary>
        /// <param name="hdId"></param>
        /// <returns></returns>
        public static bool IsDynEvent(string hdId)
        {
            if (!IsHdId(hdId))
                return false;
            int lastPos = hdId.LastIndexOf('}');
            // Dynamic events end their type code with "de", e.g. "{hd:srv\st\de}sub".
            if (hdId[lastPos - 1] == 'e' && hdId[lastPos - 2] == 'd')
                return true;
            return false;
        }

        /// <summary>
        /// check whether hdid is a vector
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool IsVectorId(string id)
        {
            // Does not require the "{hd:" prefix. Only the segment between the last backslash
            // before the first '}' and that '}' is compared.
            if (String.IsNullOrEmpty(id))
                return false;

            var pos = id.IndexOf('}');
            if (pos < 1 || pos >= id.Length)
                return false;

            var types = id.Substring(0, pos).Split('\\');
            if (types.Length < 1)
                return false;

            var type = types[types.Length - 1];
            // Only "v%" counts as a time vector, so ids from GetTimeVectorId with other aggregates
            // return false.
            if (type.Equals("v%") || (type.Equals("lv")))
                return true;

            return false;
        }

        /// <summary>
        /// check whether hdid is a module
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool IsVectorModuleId(string id)
        {
            if (!id.Contains('}'))          // does it contain a '}'?
                return false;

            // Uses the first '}', so the segment right before it must be exactly "MOD", as
            // GetTimeModuleId writes it.
            return (id.Substring(0, id.IndexOf('}')).Split('\\').Last() == "MOD");  // get to located the last '}' to get the ModuleId
        }

        #region time period store hdIds
        /// <summary>
        /// Gets the time period store id from a time period store.
        /// </summary>
        /// <param name="store"></param>
        /// <param name="timePeriodName"></param>
        /// <returns></returns>
        public static string GetTimePeriodStoreId(TimeReaderStore store, string timePeriodName)
        {
            return GetTimePeriodStoreId(store.Id.ServerHost, store.Id.StoreName, timePeriodName);
        }

        /// <summary>
        /// Gets the time period store id from a time period store.
        /// </summary>
        /// <param name="serverHost"></param>
        /// <param name="storeName"></param>
        /// <param name="timePeriodName"></param>
        /// <returns></returns>
        public static string GetTimePeriodStoreId(string serverHost, string storeName, string timePeriodName)
        {
            // Gives "{hd:srv\st\tp}Shifts" for time period name "Shifts".
            return $"{{hd:{(IgnoreServerName ? string.Empty : serverHost)}\\{storeName}\\{LogicalTypeId[12]}}}{timePeriodName}";
        }

        /// <summary>
        /// Gets the time period id from a time period store.
        /// </summary>
        /// <param name="serverHost"></param>
        /// <param name="storeName"></param>
        /// <param name="timePeriodName"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetTimePeriodId(string serverHost, string storeName, string timePeriodName, long id)
        {
            // Appends "\TP_" and the numeric id, e.g. "{hd:srv\st\tp}Shifts\TP_42".
            return $"{{hd:{(IgnoreServerName ? string.Empty : serverHost)}\\{storeName}\\{LogicalTypeId[12]}}}{timePeriodName}\\TP_{id}";
        }
        public static string GetTimePeriodFieldId(string serverHost, string storeName, string timePeriodName,
            bool bNumeric, bool bDigital, string field)
        {
            // Appends the field tag and name, e.g. "{hd:srv\st\tp}Shifts\nf_Count".
            var typeIndicator = GetTimePeriodFieldAbbreviation(bNumeric, bDigital);
            return
                $"{{hd:{(IgnoreServerName ? string.Empty : serverHost)}\\{storeName}\\{LogicalTypeId[12]}}}{timePeriodName}\\{typeIndicator}{field}";
        }

        /// <summary>
        /// Numeric takes precedence over digital, and both false means text. GetType,
        /// StripTimePeriodField and GetTimePeriodFieldName search for these tags behind a backslash
        /// and skip four characters. The tags must therefore stay distinct and three characters
        /// long.
        /// </summary>
        private static string GetTimePeriodFieldAbbreviation(bool bNumeric, bool bDigital)
        {
            if (bNumeric)
                return "nf_";
            if (bDigital)
                return "df_";
            return "tf_";
        }

        public static string GetTimePeriodFieldId(TimeReaderStore store, string timePeriodName, bool bNumeric, bool bDigital, string field)
        {
            return GetTimePeriodFieldId(store.Id.ServerHost, store.Id.StoreName, timePeriodName, bNumeric, bDigital, field);
        }

        /// <summary>
        /// if time period field, returns time period store id, otherwise returns hdid
        /// </summary>
        /// <param name="hdId"></param>
        /// <returns></returns>
        public static string StripTimePeriodField(string hdId)
        {
            var type = GetType(hdId);
            switch (type)
            {
                case HdChannelType.TimePeriodNumericField:
                case HdChannelType.TimePeriodDigitalField:
                case HdChannelType.TimePeriodTextField:
                    {
                        var typeIndicator = GetTimePeriodFieldAbbreviation(type == HdChannelType.TimePeriodNumericField, type == HdChannelType.TimePeriodDigitalField);
                        // Cuts before the tag, leaving the time period store id.
                        var start = hdId.IndexOf(@"\" + typeIndicator);
                        if (start < 0)
                            return hdId;
                        return hdId.Substring(0, start);
                    }
                default:
                    return hdId;
            }
        }

        /// <summary>
        /// parse time period field name from hdId
        /// </summary>
        /// <param name="hdId"></param>
        public static string GetTimePeriodFieldName(string hdId)
        {
            var type = GetType(hdId);
            switch (type)
            {
                case HdChannelType.TimePeriodNumericField:
                case HdChannelType.TimePeriodDigitalField:
                case HdChannelType.TimePeriodTextField:
                    {
                        var typeIndicator = GetTimePeriodFieldAbbreviation(type == HdChannelType.TimePeriodNumericField, type == HdChannelType.TimePeriodDigitalField);
                        var start = hdId.IndexOf(@"\" + typeIndicator);
                        if (start < 0)
                            return string.Empty;
                        // Skips the backslash and the three-character tag.
                        return hdId.Substring(start + 4).Trim();
                    }
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// extract time period id from hd id
        /// </summary>
        /// <param name="hdId"></param>
        /// <returns>integer id or string.Empty</returns>
        public static string ExtractTimePeriodId(string hdId)
        {
            if (!IsTimePeriodId(hdId))
                return string.Empty;
            // Returns the text after "\TP_" unparsed, e.g. "42".
            var start = hdId.IndexOf(@"\TP_") + 4;
            return hdId.Substring(start);
        }

        public static bool IsTimePeriodStoreId(string hdId)
        {
            // Period ids with "\TP_" also classify as TimePeriod and pass. Field ids classify as
            // field types and do not.
            return HdId.GetType(hdId) == HdChannelType.TimePeriod;
        }

        /// <summary>
        /// check whether hdid is a time period id
        /// </summary>
        /// <param name="hdId"></param>
        /// <returns></returns>
        public static bool IsTimePeriodId(string hdId)
        {
            if (!IsTimePeriodStoreId(hdId))
                return false;
            // The marker is searched only after the first '}', so text in the server or store part
            // cannot match.
            var start = hdId.IndexOf('}') + 1;   // after first '}'
            return hdId.Substring(start).Contains(@"\TP_");
        }

        /// <summary>
        /// extract time period store name from hd id
        /// </summary>
        /// <param name="hdId"></param>
        /// <returns>time period store name or string.Empty</returns>
        public static string GetTimePeriodStoreName(string hdId)
        {
            if (!IsTimePeriodStoreId(hdId))
                return string.Empty;
            var start = hdId.IndexOf('}') + 1;   // after first '}'
            // "{hd:srv\st\tp}Shifts\TP_42" and "{hd:srv\st\tp}Shifts" both give "Shifts".
            var end = hdId.IndexOf(@"\TP_");
            if (end == -1)
                return hdId.Substring(start);
            return hdId.Substring(start, end - start);
        }
        #endregion
    }
        #endregion
}
