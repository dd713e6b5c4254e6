/*
 * Keeps a list of handbook entries keyed by id and answers whether an id is studied and how many
 * are studied. Entries enter only through AddHandbook, which skips ids already present, so each id
 * appears at most once. Either AddHandbookArray overload replaces the whole list with entries
 * marked studied; the protobuf overload also appends each id to the current role data's learned
 * list. GetHandbookList hands out clones, so callers cannot change the stored study flags.
 */
using Google.Protobuf.Collections;
using System.Collections.Generic;

public class HandbookLibrary
{
    private List<HandbookInfo> handbookList;

    public HandbookLibrary()
    {
        this.handbookList = new List<HandbookInfo>();
    }

    /// <summary>
    /// An id that is not in the list is ignored; studying never adds an entry.
    /// </summary>
    public void StudyHandbook(int handbookId)
    {
        for (int i = 0; i < this.handbookList.Count; i++)
        {
            if (this.handbookList[i].IsExistHandbook(handbookId))
            {
                this.handbookList[i].StudyHandbook();
                break;
            }
        }
    }

    /// <summary>
    /// On a duplicate id this returns early, so the existing entry keeps its study flag even when
    /// isStudyHandbook differs.
    /// </summary>
    public void AddHandbook(int handbookId, bool isStudyHandbook = false)
    {
        for (int i = 0; i < this.handbookList.Count; i++)
        {
            if (this.handbookList[i].IsExistHandbook(handbookId))
            {
                return;
            }
        }
        this.handbookList.Add(new HandbookInfo(handbookId, isStudyHandbook));
    }

    public void AddHandbookArray(RepeatedField<uint> dataArray)
    {
        handbookList.Clear();
        for (var i = 0; i < dataArray.Count; i++)
        {
            AddHandbook((int)dataArray[i], true);
            // The role data list is only appended to, so an id repeated in dataArray lands there
            // twice while the handbook list keeps one entry.
            Core.TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<proxy.RoleDataProxy>().CurRoleData().learnHandbookList.Add((int)dataArray[i]);
        }
    }

    public void AddHandbookArray(List<int> list)
    {
        handbookList.Clear();
        // A null list still clears the library, leaving it empty.
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            this.AddHandbook(list[i], true);
        }

    }

    public List<HandbookInfo> GetHandbookList()
    {
        List<HandbookInfo> ret = new List<HandbookInfo>();
        for (int i = 0; i < this.handbookList.Count; i++)
        {
            ret.Add(this.handbookList[i].Clone());
        }
        return ret;
    }

    public bool IsFinishStudy(int handbookId)
    {
        for (int i = 0; i < this.handbookList.Count; i++)
        {
            if (this.handbookList[i].IsExistHandbook(handbookId))
            {
                return this.handbookList[i].IsStudyHandbook();
            }
        }
        return false;
    }

    public int GetStudyCount()
    {
        int num = 0;
        for (int i = 0; i < this.handbookList.Count; i++)
        {
            if (this.handbookList[i].IsStudyHandbook())
            {
                num++;
            }
        }
        return num;
    }
}
