using System.Collections.Generic;

// The items used in this round, in order, for the equip icons of the playing window.
public class ItemUsedInfo
{
    public delegate void Delegate_RefreshItemEquipState();
    public static Delegate_RefreshItemEquipState delegate_RefreshItemEquipState;

    List<ITEM_TYPE> m_UsedList = new List<ITEM_TYPE>();

    ItemUsedInfo()
    {
    }

    static ItemUsedInfo m_pInstance = new ItemUsedInfo();

    public static ItemUsedInfo GetInstance()
    {
        return m_pInstance;
    }

    public void AddItem(ITEM_TYPE kItemType)
    {
        m_UsedList.Add(kItemType);
        RefreshItemEquipState();
    }

    public int GetListCount()
    {
        return m_UsedList.Count;
    }

    public ITEM_TYPE GetListValue(int kIndex)
    {
        return m_UsedList[kIndex];
    }

    // A new round: nothing used yet
    public void ResetLogic()
    {
        m_UsedList.Clear();
        RefreshItemEquipState();
    }

    void RefreshItemEquipState()
    {
        if (delegate_RefreshItemEquipState != null)
        {
            delegate_RefreshItemEquipState();
        }
    }
}
