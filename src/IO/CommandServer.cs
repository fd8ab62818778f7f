using System;
using System.IO.MemoryMappedFiles;
using System.Threading;

namespace FSConnectorEntities.IO {
    /// <summary>
    /// This is a bidirectional Command receiver.
    /// You can both receive Commands, and send Commands back to requestor
    /// </summary>
    public class CommandServer : IDisposable {
        MemoryMappedViewStream streamSender;
        MemoryMappedViewStream streamReceiver;
        MemoryMappedFile fileSender;
        MemoryMappedFile fileReceiver;

        EventWaitHandle eventSenderCommandSent;
        EventWaitHandle eventReceiverCommandReceived;
        EventWaitHandle eventReceiverResponseSent;
        EventWaitHandle eventSenderResponseReceived;

        /// <summary>
        /// 100 × 1024 × 1024 bytes per map. Commands start at MAPOFFSETWRITE of the sender's view and
        /// responses at MAPOFFSETREAD, so a reply and an outgoing command do not overwrite each other.
        /// </summary>
        const int OVERALLMAPSIZE = 104857600;
        const int MAXMESSAGESIZE = 52428800;
        const int MAPOFFSETWRITE = 0;
        const int MAPOFFSETREAD = MAXMESSAGESIZE;

        bool isDisposed;

        public bool CanSendCommands { get { return true; } }
        
        /// <summary>
        /// Response timeout in ms. Default is 30.000ms (30 seconds)
        /// </summary>
        public int CommandResponseTimeOut { get; set; }

        /// <summary>
        /// Raised for every received command. Set Response on the event args to answer the sender.
        /// If a Response is set, it gets sent to sender. It can be any response object.
        /// </summary>
        public event EventHandler<BaseCommandEventArgs> CommandReceived;

        /// <summary>
        /// Raised when internal exceptions occured
        /// </summary>
        public event EventHandler<Exception> OnException;

        object lockSendCommand = new object();
        object lockReceiver = new object();
        object lockSenderStream = new object();

        AutoResetEvent eventDisposing = new AutoResetEvent(false);
        AutoResetEvent eventThreadEnded = new AutoResetEvent(false);

        #region Constructor/Destructor/Dispose

        /// <summary>
        /// If you expirience memory issues, please check if you call Dispose somewhere. It's very important that this instance is disposed
        /// It will stop the internal Thread in this instance, otherwise dangling instances will exist, and use the Threadpool
        /// </summary>
        public CommandServer(string senderName, string receiverName) {
            CommandResponseTimeOut = 30 * 1000;

            // Whichever process starts first creates the map and the other opens it. The
            // counterpart must pass the two names swapped, so that its receiver file and events
            // are this side's sender ones.
            fileSender = MemoryMappedFile.CreateOrOpen(senderName + "_MappedFile", OVERALLMAPSIZE, MemoryMappedFileAccess.ReadWrite);
            fileReceiver = MemoryMappedFile.CreateOrOpen(receiverName + "_MappedFile", OVERALLMAPSIZE, MemoryMappedFileAccess.ReadWrite);

            streamSender = fileSender.CreateViewStream();
            streamReceiver = fileReceiver.CreateViewStream();

            //We send the command, to event that the counterpart takes our command
            eventSenderCommandSent = new EventWaitHandle(false, EventResetMode.AutoReset, senderName + "_CommandEvent");

            //The Counterparty will set this event when it has received / finished the command
            eventReceiverCommandReceived = new EventWaitHandle(false, EventResetMode.AutoReset, receiverName + "_CommandEvent");

            //Response events, set by the side that answers a command
            eventSenderResponseReceived = new EventWaitHandle(false, EventResetMode.AutoReset, senderName + "_ResponseEvent");
            eventReceiverResponseSent = new EventWaitHandle(false, EventResetMode.AutoReset, receiverName + "_ResponseEvent");

            //Start receiver Thread
            var result = ThreadPool.QueueUserWorkItem(x => {
                try {
                    ReceiveCommands();
                } catch (Exception exp) {
                    ForwardException(exp);
                } finally {
                    // Set in finally so that Dispose, which waits on this event, returns even when
                    // the loop ends with an exception.
                    eventThreadEnded.Set();
                } 
            });

            //Prove that thread handling is OK
            if (!result) {
                throw new ApplicationException("Could not enqueue Thread in CommandServerMemoryMappedFile!");
            }
        }

        ~CommandServer() {
            Dispose();
        }

        public void Dispose() {
            // Only the first call acts. The views are closed after the receive thread has stopped,
            // because the loop reads and writes them.
            if (!isDisposed) {
                isDisposed = true;

                //Signal Dispose to thread
                eventDisposing.Set();

                //Wait until Thread has finished
                eventThreadEnded.WaitOne();

                //Clean Up
                streamSender.Dispose();
                streamReceiver.Dispose();
                fileSender.Dispose();
                fileReceiver.Dispose();
                eventSenderCommandSent.Dispose();
                eventReceiverCommandReceived.Dispose();
                eventReceiverResponseSent.Dispose();
                eventSenderResponseReceived.Dispose();
                eventDisposing.Dispose();
                eventThreadEnded.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// Sends a command through thread-safe, using mapped memory.
        /// Returns response, if any, or throws an timeout error
        /// </summary>
        public BaseResponse SendCommand(BaseCommand command) {
            byte[] outbuffer = command.Serialize();
            // Holds one command in flight per instance. Every command starts at MAPOFFSETWRITE of
            // the sender file, and the response event does not say which request it answers.
            lock (lockSendCommand) {
                // The receive thread writes replies to the same stream, so seek and write go together.
                lock (lockSenderStream) {
                    streamSender.Seek(MAPOFFSETWRITE, System.IO.SeekOrigin.Begin);

                    //Write data
                    WriteData(streamSender, outbuffer);
                }
                // A reply that came after an earlier timeout must not be taken for this one.
                eventSenderResponseReceived.Reset();
                eventSenderCommandSent.Set();

                // The timeout is in milliseconds. A value of -1 waits without limit and 0 only
                // tests the event.
                var res = eventSenderResponseReceived.WaitOne(CommandResponseTimeOut);
               
                if (!res) {
                    throw new ApplicationException("No response in SendCommand!");
                }

                // The receive thread also moves the receiver stream's position, so reads of that
                // stream go through this lock.
                lock(lockReceiver) {
                    streamReceiver.Seek(MAPOFFSETREAD, System.IO.SeekOrigin.Begin);
                    outbuffer = ReadData(streamReceiver);

                    var responseobject = BaseResponse.Deserialize(outbuffer);

                    var errorObject = responseobject as ErrorResponse;

                    if (errorObject != null) {
                        // A failure in the counterpart's handler arrives as an ErrorResponse and
                        // is rethrown here with the remote message and stack.
                        throw new ApplicationException(errorObject.ErrorMessage + "\r\nStack: " + errorObject.StackTrace);
                    }

                    return responseobject;
                }
            }
        }

        /// <summary>
        /// Private thread function, waiting on next command
        /// </summary>
        void ReceiveCommands() {
            while (true) {
                // Index 0 is the dispose signal. WaitAny returns the lowest signaled index, so
                // disposal wins over a pending command.
                var result = WaitHandle.WaitAny(new EventWaitHandle[] { eventDisposing, eventReceiverCommandReceived });

                if (result == 0) { //Dispose
                    break;
                }

                lock(lockReceiver) {
                    streamReceiver.Seek(MAPOFFSETWRITE, System.IO.SeekOrigin.Begin);
                    // A read or deserialize failure leaves the loop and is reported through
                    // OnException. Later commands are then not answered.
                    byte[] outbuffer = ReadData(streamReceiver);
                    var command = BaseCommand.Deserialize(outbuffer);

                    //Default response, replaced by the subscriber's response
                    BaseResponse response = new StandardResponse();
                    // A handler exception becomes an ErrorResponse, so the sender gets an answer
                    // instead of running into its timeout.
                    try {
                        response = ForwardCommand(command);
                    } catch (Exception exp) {
                        response = new ErrorResponse { ErrorMessage = exp.Message, StackTrace = exp.StackTrace };
                        ForwardException(exp);
                    }

                    //Send the response back
                    outbuffer = response.Serialize();
                    lock (lockSenderStream) {
                        streamSender.Seek(MAPOFFSETREAD, System.IO.SeekOrigin.Begin);

                        //Write result
                        WriteData(streamSender, outbuffer);
                    }
                }
                // Signaled only after the whole reply is written, so the counterpart never reads a
                // partial message.
                eventReceiverResponseSent.Set();
            }
        }

        /// <summary>
        /// Sends command to event subscriber
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        BaseResponse ForwardCommand(BaseCommand command) {
            BaseResponse response = new StandardResponse();

            // The local copy keeps an unsubscribe between the check and the call from invoking
            // null.
            EventHandler<BaseCommandEventArgs> handler = CommandReceived;
            if (handler != null) {
                var arg = new BaseCommandEventArgs { Command = command };
                // Every subscriber gets the same args in turn, so the last one that sets Response
                // decides the reply.
                handler(this, arg);
                if (arg.Response != null) {
                    response = arg.Response;
                }
            }

            // The caller turns this throw into an ErrorResponse for the sender.
            if (response.ResponseType == ResponseType.Uninitialized) {
                throw new ApplicationException("Invalid ResponseType on Object: " + response.GetType().FullName);
            }

            return response;
        }

        /// <summary>
        /// Reads a length-prefixed data block from the stream
        /// </summary>
        static byte[] ReadData(MemoryMappedViewStream stream) {
            byte[] sizeBuffer = new byte[4];
            if (stream.Read(sizeBuffer, 0, sizeBuffer.Length) != sizeBuffer.Length) {
                throw new ApplicationException("Could not read SizeBuffer!");
            }

            int size = BitConverter.ToInt32(sizeBuffer, 0);
            // A prefix that is negative or larger than what is left of the view after it is
            // rejected before allocating.
            if (size < 0 || size > stream.Length - stream.Position) {
                throw new ApplicationException("Invalid data size in stream!");
            }

            byte[] data = new byte[size];
            if (stream.Read(data, 0, data.Length) != data.Length) {
                throw new ApplicationException("Could not read data from stream!");
            }

            return data;
        }

        /// <summary>
        /// Writes a length-prefixed data block to the stream
        /// </summary>
        static void WriteData(MemoryMappedViewStream stream, byte[] data) {
            // BitConverter uses the machine's byte order. Both processes run on one machine, so
            // ReadData decodes the same length.
            byte[] sizeBuffer = BitConverter.GetBytes(data.Length);
            stream.Write(sizeBuffer, 0, sizeBuffer.Length);
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Passes internal exceptions to the subscriber
        /// </summary>
        void ForwardException(Exception exp) {
            EventHandler<Exception> handler = OnException;
            if (handler != null) {
                handler(this, exp);
            }
        }
    }
}
