/*
 * Watches the active Word document's citation fields and reformats the whole document when they
 * change. Start launches one STA thread running Processor, which compares the current list of
 * citation field codes with a baseline for each document, kept in Code. A change in count, or in
 * content or order at the same count, calls FormatFullDocument through the bibliography factory
 * and then replaces the baseline. Suspend blocks the loop through the shared reset event and
 * raises resetFlag. Resume lets the loop run again, and the first count change seen after a
 * suspend only updates the baseline.
 */
namespace EvleVo.KMS.Clients.OfficeAddin
{
    using Microsoft.Office.Interop.Word;
    using EvleVo.KMS.Clients;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Threading;

    public class FieldMonitor
    {
        /// <summary>
        /// Baseline field codes for each document, keyed by the document's Name. Each list holds
        /// codes in document order, as GetFieldCodes returns them.
        /// </summary>
        public Dictionary<string, List<string>> Code = new Dictionary<string, List<string>>();
        private static FieldMonitor instance;
        /// <summary>
        /// Created signalled, so the loop runs as soon as Start launches the thread. Suspend and
        /// Resume toggle it.
        /// </summary>
        private ManualResetEvent resetEvent = new ManualResetEvent(true);
        /// <summary>
        /// Set by Suspend. The loop clears it after the next pass that sees either a count change
        /// or no change at all.
        /// </summary>
        private bool resetFlag;
        private Thread threadProcessor;

        public static FieldMonitor GetInstance()
        {
            if (instance == null)
            {
                instance = new FieldMonitor();
            }
            return instance;
        }

        /// <summary>
        /// Collects, in document order, the code text of add-in fields whose code starts with the
        /// EvleVo.Ref prefix. Every other field is ignored.
        /// </summary>
        public List<string> GetFieldCodes()
        {
            List<string> list = new List<string>();
            foreach (Field field in Globals.WordApplication.ActiveDocument.Fields)
            {
                if (field.Type == WdFieldType.wdFieldAddin)
                {
                    string text = field.Code.Text;
                    if (text.StartsWith("ADDIN EvleVo.Ref."))
                    {
                        list.Add(text);
                    }
                }
            }
            return list;
        }

        private void Processor()
        {
            Trace.WriteLine("域变化检测线程已启动。");
            while (true)
            {
                // Blocks here while suspended.
                this.resetEvent.WaitOne();
                try
                {
                    string name = Globals.WordApplication.ActiveDocument.Name;
                    // A document seen for the first time only records a baseline, taken from
                    // Globals.FieldsCodeList when that is set and empty otherwise. The continue
                    // also skips the pause at the end of the loop.
                    if (!this.Code.ContainsKey(name))
                    {
                        if (Globals.FieldsCodeList != null)
                        {
                            this.Code.Add(name, Globals.FieldsCodeList);
                        }
                        else
                        {
                            this.Code.Add(name, new List<string>());
                        }
                        continue;
                    }
                    List<string> fieldCodes = this.GetFieldCodes();
                    if (this.Code[name].Count != fieldCodes.Count)
                    {
                        Trace.WriteLine("发现域数量有变化。");
                        // A count change seen after Suspend only updates the baseline and does not
                        // start formatting.
                        if (!this.resetFlag)
                        {
                            Trace.WriteLine("重新执行格式化程序。");
                            AbstractBibliographyManage manage = BibliographyFactory.CreateBibliographyManageInstance(null);
                            manage.FormatFullDocument(false);
                            this.Code[name] = fieldCodes;
                        }
                        else
                        {
                            this.Code[name] = this.GetFieldCodes();
                        }
                        this.resetFlag = false;
                    }
                    else
                    {
                        bool orderChanged = false;
                        // The counts match here, so index i is valid in both lists. A difference
                        // at any position, such as two citations swapped, counts as a reorder.
                        for (int i = 0; i < fieldCodes.Count; i++)
                        {
                            if (fieldCodes[i] != this.Code[name][i])
                            {
                                Trace.WriteLine("发现域顺序有变化。");
                                orderChanged = true;
                                break;
                            }
                        }
                        if (orderChanged)
                        {
                            Trace.WriteLine("重新执行格式化程序。");
                            AbstractBibliographyManage manage2 = BibliographyFactory.CreateBibliographyManageInstance(null);
                            manage2.FormatFullDocument(false);
                        }
                        else
                        {
                            this.resetFlag = false;
                        }
                        this.Code[name] = fieldCodes;
                    }
                }
                catch
                {
                }
                // Errors in a pass are swallowed, and the loop tries again after this 100 ms
                // pause.
                Thread.Sleep(100);
            }
        }

        public void Resume()
        {
            this.resetEvent.Set();
        }

        public void Start()
        {
            // Only the first call creates and starts a thread. Later calls do nothing.
            if (this.threadProcessor == null)
            {
                this.threadProcessor = new Thread(new ThreadStart(this.Processor));
                GC.Collect();
                // Set before Start, because a thread's apartment state must be chosen before it
                // runs.
                this.threadProcessor.SetApartmentState(ApartmentState.STA);
                this.threadProcessor.Start(); 
            }
        }

        public void Suspend()
        {
            this.resetEvent.Reset();
            this.resetFlag = true;
        }
    }
}
