/*
 * Returns the sequence list for a project station and sequence kind. It calls the static legacy
 * wrapper and copies each entry's Name and Comment into the service-contract type of the same
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeSEQLibEpa;
using Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeSEQLibepa;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.libbkeSEQLibEpa
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxBKESeqLibEpa : IChxBKESeqLibEpa
    {
        public SeqListResult ChxFCSSEQLibEpaGetSeqList(string projectName, string stationName, uint seqKind)
        {
            List<Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeSEQLibepa.ChxFCSSEQLibEpaSeqList> list = new List<Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeSEQLibepa.ChxFCSSEQLibEpaSeqList>();
            // The wrapper appends entries to list and returns a status code. The conversion below
            // runs whatever that code is, so Result and the copied entries are returned together.
            uint result = Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeSEQLibepa.ChxBKESeqLibEpa.ChxFCSSEQLibEpaGetSeqList(projectName, stationName, seqKind, list);
            List<Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeSEQLibEpa.ChxFCSSEQLibEpaSeqList> seqList = new List<Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeSEQLibEpa.ChxFCSSEQLibEpaSeqList>();
            foreach (var each in list)
            {
                Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeSEQLibEpa.ChxFCSSEQLibEpaSeqList chxFCSSEQLibEpaSeqList = new Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeSEQLibEpa.ChxFCSSEQLibEpaSeqList();
                chxFCSSEQLibEpaSeqList.Name = each.Name;
                chxFCSSEQLibEpaSeqList.Comment = each.Comment;
                seqList.Add(chxFCSSEQLibEpaSeqList);
            }

            // SeqList keeps the wrapper's order; an empty wrapper list gives an empty, not null,
            // SeqList.
            return new SeqListResult { Result = result, SeqList = seqList };
        }
    }
}
