/*
 * Encodes command parameters and fixed-layout objects into bytes and decodes them back.
 * SerializeParameter writes a 4-byte ParameterType tag followed by the value. DeserializeParameter
 * reads the tag and decodes from a shared index that it advances past every byte it consumes,
 * which lets the command classes read several parameters in sequence from one buffer. Fixed-layout
 * types pass through Marshal via a temporary unmanaged buffer, while strings and lists carry a
 * 4-byte length or count before their contents. The writer and reader must handle each type with
 * the same bytes in the same order.
 */
using FSConnectorEntities.FlightControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace FSConnectorEntities.IO
{
    internal class SerializationHelper
    {
        /// <summary>
        /// The ordinal of each member is the tag written to the bytes. Adding members anywhere but
        /// the end, or reordering them, changes the tags, and a writer and reader that don't share
        /// the same order will misread each other.
        /// </summary>
        [Serializable]
        enum ParameterType
        { 
            Boolean,
            Int32,
            Int64,
            UInt64,
            Single,
            Double,
            String,
            ListOfInt32,
            ListOfString,
            EnumWrapper,
            ConnectionStatus,
            AircraftType,
            PMDG_NG3_MSFS_DataRef,
            PMDG_B777X_MSFS_DataRef,
            PMDG_B747_DataRef,
            FSAircraftData,
            TabletData,
            CDUData,
            FlightControlYokePosition,
            FlightControlSurfacePosition,
            FlightControlOverrideModes
        }

        internal static byte[] SerializeAsStruct(object item)
        {
            // Marshal.SizeOf follows the StructLayout of the item's type, so the byte count is the
            // marshalled size, not the managed one.
            int size = Marshal.SizeOf(item);
            byte[] buffer = new byte[size];
            IntPtr unmanagedBuffer = IntPtr.Zero;
            try
            {
                unmanagedBuffer = Marshal.AllocHGlobal(size);
                // The flag is false because the unmanaged block is freshly allocated and holds no
                // earlier structure to release.
                Marshal.StructureToPtr(item, unmanagedBuffer, false); // Marshal from C# object to unmanaged pointer.
                Marshal.Copy(unmanagedBuffer, buffer, 0, size); // Copy the unmanaged object to the byte array.
            }
            finally
            {
                // AllocHGlobal may throw before the pointer is assigned, so only a non-zero
                // pointer is freed.
                if (unmanagedBuffer != IntPtr.Zero)
                    Marshal.FreeHGlobal(unmanagedBuffer); // Free the unmanaged memory.
            }

            return buffer;
        }

        /// <summary>
        /// Returns pieces rather than one array, so the caller can append them to its own list and
        /// join everything once.
        /// </summary>
        internal static List<byte[]> SerializeParameter(object item)
        {
            var retVal = new List<byte[]>();
            // The checks run on the runtime type in this order. A null item matches none of them
            // and falls through to the exception.
            if (item is Boolean)
            {
                retVal.Add(BitConverter.GetBytes((int)ParameterType.Boolean));
                // GetBytes(bool) yields a single byte, which is why DeserializeParameter advances
                // only 1 for Boolean.
                retVal.Add(BitConverter.GetBytes((Boolean)item));
            }
            else if (item is Int32)
            {
                retVal.Add(BitConverter.GetBytes((int)ParameterType.Int32));
                retVal.Add(BitConverter.GetBytes((Int32)item));
            }
            else if (item is Int64)
            {
                retVal.Add(BitConverter.GetBytes((int)ParameterType.Int64));
                retVal.Add(BitConverter.GetBytes((Int64)item));
            }
            else if (item is UInt64)
            {
                retVal.Add(BitConverter.GetBytes((int)ParameterType.UInt64));
                retVal.Add(BitConverter.GetBytes((UInt64)item));
            }
            else if (item is Single)
            {
                retVal.Add(BitConverter.GetBytes((int)ParameterType.Single));
                retVal.Add(BitConverter.GetBytes((Single)item));
            }
            else if (item is Double)
            {
                retVal.Add(BitConverter.GetBytes((int)ParameterType.Double));
                retVal.Add(BitConverter.GetBytes((Double)item));
            }
            else if (item is String)
            {
                retVal.Add(BitConverter.GetBytes((int)ParameterType.String));
                retVal.Add(SerializeString((String)item));
            }
            else if (item is List<Int32>)
            {
                retVal.Add(BitConverter.GetBytes((int)ParameterType.ListOfInt32));
                var list = (List<Int32>)item;
                // Writes the count first, then each element as 4 bytes. Example: [7, 9] becomes
                // tag, 2, 7, 9, which is 16 bytes.
                retVal.Add(BitConverter.GetBytes(list.Count));
                foreach (var elem in list)
                {
                    retVal.Add(BitConverter.GetBytes(elem));
                }
            }
            else if (item is List<String>)
            {
                retVal.Add(BitConverter.GetBytes((int)ParameterType.ListOfString));
                var list = (List<String>)item;
                retVal.AddRange(SerializeListOfString(list));
            }
            else if (item is EnumWrapper)
            {
                retVal.Add(BitConverter.GetBytes((int)ParameterType.EnumWrapper));
                var enumWrapper = (EnumWrapper)item;
                // The full type name lets the reader rebuild the enum through Type.GetType. The
                // value is written as an Int32 via Convert.ToInt32.
                retVal.Add(SerializeString(enumWrapper.Enum.GetType().FullName));
                retVal.Add(BitConverter.GetBytes(Convert.ToInt32(enumWrapper.Enum)));
                // The reader takes these bytes as a 4-byte UInt32, so Data must produce exactly 4
                // bytes for the following fields to line up.
                retVal.Add(BitConverter.GetBytes(enumWrapper.Data));
            }
            else if (item is ConnectionStatus)
            {
                retVal.Add(BitConverter.GetBytes((int)ParameterType.ConnectionStatus));
                var connectionStatus = (ConnectionStatus)item;
                // Two 1-byte bools, then the length-prefixed status text. The reader consumes them
                // in exactly this order.
                retVal.Add(BitConverter.GetBytes(connectionStatus.AircraftSupported));
                retVal.Add(BitConverter.GetBytes(connectionStatus.Connected));
                retVal.Add(SerializeString(connectionStatus.StatusText));
            }
            else if (item is AircraftType)
            {
                retVal.Add(BitConverter.GetBytes((int)ParameterType.AircraftType));
                var aircraftType = (AircraftType)item;
                retVal.Add(BitConverter.GetBytes((int)aircraftType));
            }
            else if (item is PMDG_NG3_MSFS_DataRef)
            {
                retVal.Add(BitConverter.GetBytes((int)ParameterType.PMDG_NG3_MSFS_DataRef));
                // Written as its marshalled layout with no length prefix. The reader uses
                // Marshal.SizeOf of the same type to know how many bytes to take.
                retVal.Add(SerializeAsStruct(item));
            }
            else if (item is PMDG_B747_DataRef)
            {
                retVal.Add(BitConverter.GetBytes((int)ParameterType.PMDG_B747_DataRef));
                retVal.Add(SerializeAsStruct(item));
            }
            else if (item is PMDG_B777X_MSFS_DataRef)
            {
                retVal.Add(BitConverter.GetBytes((int)ParameterType.PMDG_B777X_MSFS_DataRef));
                retVal.Add(SerializeAsStruct(item));
            }
            else if (item is CDUData)
            {
                retVal.Add(BitConverter.GetBytes((int)ParameterType.CDUData));
                // CDUData writes its own format. CDUData.Deserialize must consume exactly those
                // bytes for later parameters to be read correctly.
                retVal.Add(((CDUData)item).Serialize());
            }
            else if (item is FSAircraftData)
            {
                retVal.Add(BitConverter.GetBytes((int)ParameterType.FSAircraftData));
                retVal.Add(SerializeAsStruct(item));
            }
            else if (item is TabletData)
            {
                retVal.Add(BitConverter.GetBytes((int)ParameterType.TabletData));
                retVal.Add(SerializeAsStruct(item));
            }
            else if (item is FlightControlYokePosition)
            {
                retVal.Add(BitConverter.GetBytes((int)ParameterType.FlightControlYokePosition));
                retVal.Add(SerializeAsStruct(item));
            }
            else if (item is FlightControlSurfacePosition)
            {
                retVal.Add(BitConverter.GetBytes((int)ParameterType.FlightControlSurfacePosition));
                retVal.Add(SerializeAsStruct(item));
            }
            else if (item is FlightControlOverrideModes)
            {
                retVal.Add(BitConverter.GetBytes((int)ParameterType.FlightControlOverrideModes));
                var mode = (FlightControlOverrideModes)item;
                retVal.Add(BitConverter.GetBytes((int)mode));
            }
            else
            {
                // For a null item the ?. operators yield null, and the message ends with an empty
                // type name.
                throw new ApplicationException("Unsupported type in InvokeMethodCommand: " + (item?.GetType()?.ToString()));
            }

            return retVal;
        }

        internal static object DeserializeParameter(byte[] data, ref int idx)
        {
            object retVal = null;

            // The tag is read at idx, and idx moves past it before the value is decoded.
            ParameterType parameterType = (ParameterType)BitConverter.ToInt32(data, idx);
            idx += 4;

            switch (parameterType)
            {
                case ParameterType.Boolean:
                    retVal = BitConverter.ToBoolean(data, idx);
                    idx += 1;
                    break;
                case ParameterType.Int32:
                    retVal = BitConverter.ToInt32(data, idx);
                    idx += 4;
                    break;
                case ParameterType.Int64:
                    retVal = BitConverter.ToInt64(data, idx);
                    idx += 8;
                    break;
                case ParameterType.UInt64:
                    retVal = BitConverter.ToUInt64(data, idx);
                    idx += 8;
                    break;
                case ParameterType.Single:
                    retVal = BitConverter.ToSingle(data, idx);
                    idx += 4;
                    break;
                case ParameterType.Double:
                    retVal = BitConverter.ToDouble(data, idx);
                    idx += 8;
                    break;
                case ParameterType.String:
                    // DeserializeString advances idx by 4 plus the byte length of the text.
                    retVal = DeserializeString(data, ref idx);
                    break;
                case ParameterType.ListOfInt32:
                    var listSize = BitConverter.ToInt32(data, idx);
                    idx += 4;
                    // The count presizes the list. A negative count makes the List constructor
                    // throw ArgumentOutOfRangeException.
                    var list = new List<Int32>(listSize);
                    for (int i = 0; i < listSize; i++)
                    {
                        list.Add(BitConverter.ToInt32(data, idx));
                        idx += 4;
                    }
                    retVal = list;
                    break;
                case ParameterType.ListOfString:
                    retVal = DeserializeListOfString(data, ref idx);
                    break;
                case ParameterType.EnumWrapper:
                    {
                        var enumeratorTypeName = DeserializeString(data, ref idx);
                        var enumeratorValue = BitConverter.ToInt32(data, idx);
                        idx += 4;
                        var enumeratorData = BitConverter.ToUInt32(data, idx);
                        idx += 4;

                        // Type.GetType with a name that carries no assembly info searches only the
                        // calling assembly and the core library. If it returns null, Enum.ToObject
                        // throws ArgumentNullException.
                        var enumerator = Enum.ToObject(Type.GetType(enumeratorTypeName), enumeratorValue);
                        retVal = new EnumWrapper((Enum)enumerator, enumeratorData);
                    }
                    break;
                case ParameterType.ConnectionStatus:
                    // Fields are read in the order SerializeParameter wrote them:
                    // AircraftSupported, Connected, then StatusText.
                    var connectionStatus = new ConnectionStatus();
                    connectionStatus.AircraftSupported = BitConverter.ToBoolean(data, idx);
                    idx += 1;
                    connectionStatus.Connected = BitConverter.ToBoolean(data, idx);
                    idx += 1;
                    connectionStatus.StatusText = DeserializeString(data, ref idx);
                    retVal = connectionStatus;
                    break;
                case ParameterType.AircraftType:
                    retVal = (AircraftType)BitConverter.ToInt32(data, idx);
                    idx += 4;
                    break;
                case ParameterType.PMDG_NG3_MSFS_DataRef:
                    retVal = DeserializeStructAs<PMDG_NG3_MSFS_DataRef>(data, ref idx);
                    break;
                case ParameterType.PMDG_B747_DataRef:
                    retVal = DeserializeStructAs<PMDG_B747_DataRef>(data, ref idx);
                    break;
                case ParameterType.PMDG_B777X_MSFS_DataRef:
                    retVal = DeserializeStructAs<PMDG_B777X_MSFS_DataRef>(data, ref idx);
                    break;
                case ParameterType.CDUData:
                    // CDUData.Deserialize receives idx by reference and is responsible for moving
                    // it past its own bytes.
                    retVal = CDUData.Deserialize(data, ref idx);
                    break;
                case ParameterType.FSAircraftData:
                    retVal = DeserializeStructAs<FSAircraftData>(data, ref idx);
                    break;
                case ParameterType.TabletData:
                    retVal = DeserializeStructAs<TabletData>(data, ref idx);
                    break;
                case ParameterType.FlightControlYokePosition:
                    retVal = DeserializeStructAs<FlightControlYokePosition>(data, ref idx);
                    break;
                case ParameterType.FlightControlSurfacePosition:
                    retVal = DeserializeStructAs<FlightControlSurfacePosition>(data, ref idx);
                    break;
                case ParameterType.FlightControlOverrideModes:
                    retVal = (FlightControlOverrideModes)BitConverter.ToInt32(data, idx);
                    idx += 4;
                    break;
                default:
                    throw new ApplicationException("Unspported type in InvokeMethodCommand: " + parameterType.ToString());
            }

            return retVal;
        }

        internal static T DeserializeStructAs<T>(byte[] data)
        {
            // Starts at offset 0, so the whole buffer is treated as the structure. This is how
            // response types, whose type id sits in their first field, are read.
            int tempIdx = 0;
            return DeserializeStructAs<T>(data, ref tempIdx);
        }

        internal static T DeserializeStructAs<T>(byte[] data, ref int idx)
        {
            // The size comes from T's marshalled layout. data must hold at least that many bytes
            // from idx, or Marshal.Copy throws.
            int structureSize = Marshal.SizeOf(typeof(T));

            T retVal;
            IntPtr tempPtr = IntPtr.Zero;
            try
            {
                tempPtr = Marshal.AllocHGlobal(structureSize);
                Marshal.Copy(data, idx, tempPtr, structureSize);
                // idx moves past exactly the marshalled size, which lets several structures sit
                // back to back in one buffer.
                idx += structureSize;
                retVal = (T)Marshal.PtrToStructure(tempPtr, typeof(T));
            }
            finally
            {
                if (tempPtr != IntPtr.Zero)
                    Marshal.FreeHGlobal(tempPtr);
            }

            return retVal;
        }

        internal static byte[] SerializeString(string str)
        {
            // A null string is written as empty, so it comes back as "" rather than null.
            if (str == null)
            {
                str = string.Empty;
            }

            // Encodes as UTF-16 little-endian, and the prefix is the byte count, not the character
            // count. Example: "AB" gives a prefix of 4 and 8 bytes in all.
            var bytes = Encoding.Unicode.GetBytes(str);
            var retVal = new byte[4 + bytes.Length];
            Array.Copy(BitConverter.GetBytes(bytes.Length), retVal, 4);
            Array.Copy(bytes, 0, retVal, 4, bytes.Length);
            return retVal;
        }

        internal static String DeserializeString(byte[] data, ref int idx)
        {
            var strLength = BitConverter.ToInt32(data, idx);
            idx += 4;
            // strLength is a byte count, matching what SerializeString wrote.
            var retVal = Encoding.Unicode.GetString(data, idx, strLength);
            idx += strLength;
            return retVal;
        }

        internal static List<byte[]> SerializeListOfString(List<string> list)
        {
            var retVal = new List<byte[]>();
            int count = 0;
            // A null list is written with count 0, so the reader gets an empty list back, not
            // null.
            if (list != null)
            {
                count = list.Count;
            }
           
            retVal.Add(BitConverter.GetBytes(count));

            if (list != null)
            { 
                foreach (var elem in list)
                {
                    retVal.Add(SerializeString(elem));
                }
            }

            return retVal;
        }

        internal static List<string> DeserializeListOfString(byte[] data, ref int idx)
        {
            var listSize = BitConverter.ToInt32(data, idx);
            idx += 4;
            var retVal = new List<String>(listSize);
            for (int i = 0; i < listSize; i++)
            {
                retVal.Add(DeserializeString(data, ref idx));
            }

            return retVal;
        }
    }

}
