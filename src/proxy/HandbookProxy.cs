/*
 * Gives the rest of the client access to one shared handbook library. The library sits in a static
 * field, so every HandbookProxy instance and the static GetHandbookList read and write the same
 * data. The notify, request and response methods return immediately, so nothing here fills the
 * library from network messages; within this file, it changes only through the object that
 * GetHandbookLibrary returns.
 */
using ExcelParser;
using System.Collections.Generic;
using UnityEngine;

namespace proxy
{
    #region Handbook event type define

	public class HandbookEventType
	{
		public const string RoleHandbookRequest = "Handbook.RequestRoleHandbook";
		public const string StudyHandbookRequest = "Handbook.RequestStudyHandbook";
		public const string StudyHandbookResponse = "Handbook.ResponseStudyHandbook";
	}

    #endregion

    public class HandbookProxy : ProxyBase
	{
        /// <summary>
        /// Static, so all proxy instances share it and it outlives any single instance.
        /// </summary>
        private static HandbookLibrary handbookLib = new HandbookLibrary();
        private FishEntity fishEntity = null;

		public override void AddNotify()
        {
            return;
        }

        public override void RemoveNotify()
        {
            return;
        }

        private void OnHandbookResponse(Core.Network.MessagePackage data)
        {
            return;
        }

		private void OnStudyHandbookResponse(Core.Network.MessagePackage data)
        {
            return;
        }

        public bool IsFinishStudy(int handbookId)
        {
            return handbookLib.IsFinishStudy(handbookId);
        }

		public static List<HandbookInfo> GetHandbookList()
        {
            return handbookLib.GetHandbookList();
		}

		public int GetHandbookStudyCount()
		{
			return handbookLib.GetStudyCount();
		}

        public HandbookLibrary GetHandbookLibrary()
        {
            return handbookLib;
        }

        public void HandbookRequest()
        {
			return;
        }

        public void StudyHandbookRequest(int handbookId)
        {
            return;
        }

        private void HandbookRequest_Local()
        {
            return;
        }

        public void ShowAllStudy()
        {
            List<HandbookInfo> allList = handbookLib.GetHandbookList();
            foreach (var oceanCreature in allList)
            {
                // Looks up each id in OceanCreatureMgr to log its name, id and study flag; the
                // list is a clone, so nothing stored changes.
                string fishName = OceanCreatureMgr.instance.GetDataById(oceanCreature.GetHandbookId()).NameZN;
                Debug.Log(fishName + ":" + oceanCreature.GetHandbookId()+":"+oceanCreature.IsStudyHandbook());
            }
        }
    }
}
