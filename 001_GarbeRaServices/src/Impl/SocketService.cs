/*
 * Relays progress and confirmation requests from another process, which talks through a named
 * shared-memory block and two named auto-reset events, all keyed by an IPC channel id.
 * RunProgressBar starts a background loop that waits for the data event and reads a SharedIpcData
 * record. A confirm or warning request is answered by writing a yes/no flag and signalling the
 * response event; otherwise the progress fields become a localized status text pushed to a
 * callback. The loop ends when the reported percentage reaches 100 or its registered cancellation
 * token is cancelled. getMessageCmdScript supplies the status text for command types without a
 * special case.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using System.IO.MemoryMappedFiles;
using System.Threading;
using System.Windows.Forms;

namespace GarbeRa.Services.Impl;

internal class SocketService
{
    private static string CONFIRM_CONSTANT = "CONFIRM_EXECUTE_PROCESS";
    private static string WARNING_MESSAGE = "SOCKET_WARNING_MESSAGE";

    /// <summary>
    /// These values must match the integers the other process writes into the CommandState field.
    /// </summary>
    public enum CommandState
    {
        None = 0,
        Confirm = 1,
        Warning = 2,
    }

    /// <summary>
    /// Pack = 1 with five 4-byte fields gives a 20-byte record with no padding, read from offset 0
    /// of the shared block. The other process must use the same layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SharedIpcData
    {
        public int Percentage;
        public int LineProgressBar;
        public int TotalLineProgressBar;
        public int Phase;
        public CommandState CommandState;
    }

    private SocketService()
    {
    }

    private static SocketService _instance;

    /// <summary>
    /// Created on first call and reused afterwards.
    /// </summary>
    public static SocketService GetInstance()
    {
        if (_instance is null) _instance = new SocketService();
        return _instance;
    }

    /// <summary>
    /// run process bar
    /// </summary>
    /// <param name="callbackExecute"></param>
    /// <param name="ipcChannelId"></param>
    public void RunProgressBar(CallbackDelegate callbackExecute, CallbackExecuteRes callbackExecuteRes, string ipcChannelId, COMMAND_TYPE_CPP cpp_cmd_type, bool isScript)
    {
        // Cancelling this registered token stops the loop below, and cancelling it before the task
        // starts keeps the task from running.
        var resToken = MIVENORCancellationToken.GetInstance().Add();
        var token = resToken.value.Token;

        // Runs in the background without being awaited, so RunProgressBar returns at once.
        _ = Task.Run(async () =>
        {
            try
            {
                var structSize = Marshal.SizeOf<SharedIpcData>();
                // One int follows the record for the reply: 20 + 4 = 24 bytes, with the reply at
                // offset 20.
                var sharedMemSize = structSize + sizeof(int);

                // The Local\ prefix places the objects in the current session namespace. Both
                // sides must build the same three names from ipcChannelId.
                var sharedMemName = $@"Local\MIVENOR_SharedMem_{ipcChannelId}";
                var eventDataName = $@"Local\MIVENOR_DataEvent_{ipcChannelId}";
                var eventResponseName = $@"Local\MIVENOR_ResponseEvent_{ipcChannelId}";

                // CreateOrOpen lets either process create the block first.
                using var mmf = MemoryMappedFile.CreateOrOpen(
                    sharedMemName, sharedMemSize,
                    MemoryMappedFileAccess.ReadWrite);

                using var accessor = mmf.CreateViewAccessor();

                // Auto-reset events release one waiter per Set and then reset themselves, so each
                // signal is consumed once.
                using var dataEvent = new EventWaitHandle(
                    false, EventResetMode.AutoReset, eventDataName);
                using var responseEvent = new EventWaitHandle(
                    false, EventResetMode.AutoReset, eventResponseName);

                var handles = new WaitHandle[] { dataEvent, token.WaitHandle };

                while (true)
                {
                    // Index 0 means new data was signalled; index 1 means the token was cancelled.
                    var idx = WaitHandle.WaitAny(handles);

                    switch (idx)
                    {
                        case 0:
                            accessor.Read(0, out SharedIpcData data);

                            if (data.CommandState != CommandState.None)
                            {
                                // Any nonzero value other than Confirm or Warning falls back to
                                // the key NONE.
                                string messageKey = data.CommandState switch
                                {
                                    CommandState.Confirm => CONFIRM_CONSTANT,
                                    CommandState.Warning => WARNING_MESSAGE,
                                    _ => "NONE"
                                };

                                var message = new UIService(messageKey, new List<string>());

                                // In script runs no dialog is shown, and the request is answered
                                // yes.
                                var commandResult = DialogResult.Yes;

                                if (!isScript)
                                    commandResult = message.ConfirmMessage();

                                // Writes 1 for yes and 0 for any other answer into the slot just
                                // after the record. This happens before the response event is set,
                                // so the other side finds the answer in place when it wakes.
                                accessor.Write(structSize, commandResult == DialogResult.Yes ? 1 : 0);


                                responseEvent.Set();

                                // Clears CommandState (offset 16) back to None, so the same
                                // request is not handled again on a later data signal.
                                accessor.Write(Marshal.OffsetOf<SharedIpcData>("CommandState").ToInt32(), 0);
                            }
                            else
                            {
                                // While InDoScript is set, no status text or callback is produced,
                                // but a percentage of 100 or more still ends the loop.
                                if (!callbackExecuteRes.InDoScript)
                                {
                                    if (cpp_cmd_type == COMMAND_TYPE_CPP.IMPORT_FOLDER_CSV ||
                                        cpp_cmd_type == COMMAND_TYPE_CPP.IMPORT_FOLDER_EXCEL ||
                                        cpp_cmd_type == COMMAND_TYPE_CPP.IMPORT_FOLDER_EMAIL
                                    )
                                    {
                                       
                                        // Flags the result as a folder import rather than another
                                        // function.
                                        callbackExecuteRes.InImportFolderScript = true;
                                        callbackExecuteRes.InOtherFuncScript = false;

                                        var progressMessageKey = string.Empty;
                                        // Phase 0 shows the preprocessing text; any other phase
                                        // shows the import text.
                                        if (data.Phase == 0)
                                            progressMessageKey = "Common.Folder_Import_Preprocessing";
                                        else
                                            progressMessageKey = "Common.Import_Folder";

                                        callbackExecuteRes.CmdScript = ServiceProvider.GetService<ILanguageService>().GetMessage(progressMessageKey);
                                    }
                                    else
                                    if (cpp_cmd_type == COMMAND_TYPE_CPP.CREATE_DATA_CHART)
                                    {
                                        var progressMessageKey = string.Empty;
                                        if (data.Phase == 0)
                                            progressMessageKey = "Common.ExportCsvChart";
                                        else
                                            progressMessageKey = "Common.Chart";

                                        var msg = ServiceProvider.GetService<ILanguageService>().GetMessage(progressMessageKey);

                                        // In script runs the text carries the line counter, for
                                        // example the chart message followed by 3 / 10.
                                        callbackExecuteRes.CmdScript = isScript ? $"{msg} {data.LineProgressBar} / {data.TotalLineProgressBar}" : msg;
                                    }
                                    else
                                    if (cpp_cmd_type == COMMAND_TYPE_CPP.REFRESH_DATA_CHART)
                                    {
                                        var msg = ServiceProvider.GetService<ILanguageService>().GetMessage("Common.Chart");

                                        callbackExecuteRes.CmdScript = isScript ? $"{msg} {data.LineProgressBar} / {data.TotalLineProgressBar}" : msg;
                                    }
                                    else
                                    getMessageCmdScript(callbackExecuteRes, cpp_cmd_type);

                                    // Percentages outside 0 to 100 skip the callback, and a null
                                    // callback is simply not called.
                                    if (data.Percentage >= 0 && data.Percentage <= 100)
                                    {
                                        callbackExecuteRes.Percentage = data.Percentage;
                                        callbackExecuteRes.LineProgressBar = data.LineProgressBar;
                                        callbackExecuteRes.TotalLineProgressBar = data.TotalLineProgressBar;
                                        await (callbackExecute?.Invoke(callbackExecuteRes) ?? Task.CompletedTask);
                                    }
                                }

                                // 100 or more ends the loop. A value of exactly 100 is forwarded
                                // to the callback first, then the task returns.
                                if (data.Percentage >= 100)
                                {
                                    return;
                                }
                            }

                            break;

                        default:
                            // Cancellation ends the loop.
                            return;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        , token);

    }

    /// <summary>
    /// Sets CmdScript from the key Progress.&lt;command name&gt;, so SORT reads Progress.SORT.
    /// Command types not listed leave the existing text unchanged.
    /// </summary>
    public void getMessageCmdScript(CallbackExecuteRes callbackExecuteRes, COMMAND_TYPE_CPP cpp_cmd_type)
    {
        switch (cpp_cmd_type)
        {
            case COMMAND_TYPE_CPP.EXTRACT:
            case COMMAND_TYPE_CPP.SORT:
            case COMMAND_TYPE_CPP.JOIN:
            case COMMAND_TYPE_CPP.SUMMARIZE:
            case COMMAND_TYPE_CPP.APPEND:
            case COMMAND_TYPE_CPP.SAMPLE:
            case COMMAND_TYPE_CPP.CROSS_TAB:
            case COMMAND_TYPE_CPP.EVALUATE:
            case COMMAND_TYPE_CPP.AGE:
            case COMMAND_TYPE_CPP.EXPORT:
            case COMMAND_TYPE_CPP.COMPLEMENT:
            case COMMAND_TYPE_CPP.GROUPSUM:
            case COMMAND_TYPE_CPP.IMPORT_CSV:
            case COMMAND_TYPE_CPP.IMPORT_EXCEL:
            case COMMAND_TYPE_CPP.COMPILE:
            case COMMAND_TYPE_CPP.SAMPLE_SIZE:
            case COMMAND_TYPE_CPP.GAPS:
            case COMMAND_TYPE_CPP.SEQUENCE:
            case COMMAND_TYPE_CPP.BENFORD:
            case COMMAND_TYPE_CPP.VERIFY:
            case COMMAND_TYPE_CPP.DOCUMENT:
            case COMMAND_TYPE_CPP.DUPLICATES:
            case COMMAND_TYPE_CPP.IMPORT_XML:
            case COMMAND_TYPE_CPP.FUZZYDUP:
            case COMMAND_TYPE_CPP.FUZZYJOIN:
            case COMMAND_TYPE_CPP.FOLDER_EXPORT:
            case COMMAND_TYPE_CPP.GROUP_EXTRACT:
            case COMMAND_TYPE_CPP.TEMPLATE_IMPORT:
            case COMMAND_TYPE_CPP.EXTRACT_EXCELINFO:
            case COMMAND_TYPE_CPP.DEVIATION:
            case COMMAND_TYPE_CPP.KEYWORD_EXTRACT:
            case COMMAND_TYPE_CPP.HISTOGRAM:
            case COMMAND_TYPE_CPP.STRATIFY:
            case COMMAND_TYPE_CPP.TEXTSPLIT:
            case COMMAND_TYPE_CPP.VSTACK:
            case COMMAND_TYPE_CPP.IMPORT_EMAIL:
            case COMMAND_TYPE_CPP.IMPORT_ACCESS:
                callbackExecuteRes.CmdScript = ServiceProvider.GetService<ILanguageService>().GetMessage($"Progress.{cpp_cmd_type}");
                break;
            default:
                break;
        }
    }
}
