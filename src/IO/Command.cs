/*
 * Converts command objects to flat byte arrays and back. Each serialized command starts with a
 * 4-byte CommandType, and BaseCommand.Deserialize reads it to pick the matching subclass. Both
 * subclasses then use the same layout: a 4-byte method or callback id, a 4-byte parameter count,
 * and each parameter as produced by SerializationHelper. Serialize and Deserialize must stay
 * mirror images, field for field and in the same order. BaseCommandEventArgs pairs a command with
 * a response object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace FSConnectorEntities.IO
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public abstract class BaseCommand
    {
        /// <summary>
        /// Set only by subclass constructors. Its int value is the first four bytes of every
        /// serialized command and selects the subclass on deserialization.
        /// </summary>
        public CommandType CommandType { get; protected set; }

        public BaseCommand()
        {
        }

        public virtual byte[] Serialize()
        {
            // Marshals this object's fields in declaration order with Pack = 1. Both subclasses
            // override this.
            return SerializationHelper.SerializeAsStruct(this);
        }

        public static BaseCommand Deserialize(byte[] data)
        {
            // BitConverter uses the machine's byte order, so both ends must share it. An unknown
            // value reaches the default branch and throws.
            var commandType = (CommandType)BitConverter.ToInt32(data, 0);
            switch (commandType)
            {
                case CommandType.InvokeMethod:
                    return InvokeMethodCommand.Deserialize(data);
                case CommandType.InvokeCallback:
                    return InvokeCallbackCommand.Deserialize(data);
                default:
                    throw new ApplicationException("Unsupported BaseCommand Type: " + commandType.ToString());
            }
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class InvokeMethodCommand : BaseCommand
    {
        /// <summary>
        /// Each argument must be a type that SerializationHelper.SerializeParameter supports, or
        /// Serialize throws later.
        /// </summary>
        public InvokeMethodCommand(MethodName method, params object[] parameters) : this()
        {
            this.Method = method;
            this.Parameters.AddRange(parameters);
        }

        /// <summary>
        /// Private, so Deserialize can build an instance with CommandType and an empty list already
        /// set before it fills the remaining fields.
        /// </summary>
        private InvokeMethodCommand()
        {
            this.CommandType = CommandType.InvokeMethod;
            this.Parameters = new List<object>();
        }

        public MethodName Method { get; set; }
        public List<object> Parameters { get; private set; }

        /// <summary>
        /// Hides the base static method. The type id at offset 0 is skipped, not checked, so call
        /// this only on bytes that start with InvokeMethod.
        /// </summary>
        public new static InvokeMethodCommand Deserialize(byte[] data)
        {
            var retVal = new InvokeMethodCommand();

            // Layout: type at bytes 0..3, method at 4..7, count at 8..11, and parameters from byte
            // 12 onward.
            int idx = 4;
            retVal.Method = (MethodName)BitConverter.ToInt32(data, idx);
            idx += 4;

            var paramCount = BitConverter.ToInt32(data, idx);
            idx += 4;
            for (int i =0;i< paramCount;i++)
            {
                // Each call moves idx past the parameter it read, so the next parameter starts
                // right after it.
                var parameter = SerializationHelper.DeserializeParameter(data, ref idx);
                retVal.Parameters.Add(parameter);
            }

            return retVal;
        }

        /// <summary>
        /// Written by hand because the parameter list varies in length and type and has no fixed
        /// marshalled layout.
        /// </summary>
        public override byte[] Serialize()
        {
            var dataParts = new List<byte[]>();

            dataParts.Add(BitConverter.GetBytes((int)this.CommandType));
            dataParts.Add(BitConverter.GetBytes((int)this.Method));

            dataParts.Add(BitConverter.GetBytes(Parameters.Count));
            foreach (var param in Parameters)
            {
                dataParts.AddRange(SerializationHelper.SerializeParameter(param));
            }

            // Joins the parts into one buffer. Example: one Int32 parameter gives 4 + 4 + 4 + (4
            // tag + 4 value) = 20 bytes.
            var retVal = new byte[dataParts.Sum(buff => buff.Length)];
            int destIdx = 0;
            foreach (var buff in dataParts)
            {
                Array.Copy(buff, 0, retVal, destIdx, buff.Length);
                destIdx += buff.Length;
            }

            return retVal;
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class InvokeCallbackCommand : BaseCommand
    {
        public CallbackName Method { get; set; }
        public List<object> Parameters { get; private set; }

        public InvokeCallbackCommand(CallbackName method, params object[] parameters) : this()
        {
            this.Method = method;
            this.Parameters.AddRange(parameters);
        }

        private InvokeCallbackCommand()
        {
            this.CommandType = CommandType.InvokeCallback;
            this.Parameters = new List<object>();
        }

        /// <summary>
        /// Same layout as InvokeMethodCommand, except that the second int is read as a
        /// CallbackName.
        /// </summary>
        public new static InvokeCallbackCommand Deserialize(byte[] data)
        {
            var retVal = new InvokeCallbackCommand();

            int idx = 4;
            retVal.Method = (CallbackName)BitConverter.ToInt32(data, idx);
            idx += 4;

            var paramCount = BitConverter.ToInt32(data, idx);
            idx += 4;
            for (int i = 0; i < paramCount; i++)
            {
                var parameter = SerializationHelper.DeserializeParameter(data, ref idx);
                retVal.Parameters.Add(parameter);
            }

            return retVal;
        }

        public override byte[] Serialize()
        {
            var dataParts = new List<byte[]>();

            dataParts.Add(BitConverter.GetBytes((int)this.CommandType));
            dataParts.Add(BitConverter.GetBytes((int)this.Method));

            dataParts.Add(BitConverter.GetBytes(Parameters.Count));
            foreach (var param in Parameters)
            {
                dataParts.AddRange(SerializationHelper.SerializeParameter(param));
            }

            var retVal = new byte[dataParts.Sum(buff => buff.Length)];
            int destIdx = 0;
            foreach (var buff in dataParts)
            {
                Array.Copy(buff, 0, retVal, destIdx, buff.Length);
                destIdx += buff.Length;
            }

            return retVal;
        }
    }

    /// <summary>
    /// Pairs a command with a response. Both properties are settable, so either can be assigned
    /// after construction.
    /// </summary>
    public class BaseCommandEventArgs : EventArgs
    {
        public BaseCommand Command { get; set; }
        public BaseResponse Response { get; set; } 
    }
}
