/*
 * Looks up a Formation by integer ID; a missing ID logs an error, then the dictionary indexer
 * throws KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class FormationStaticInfo
{ 
	private Dictionary<int, Formation> m_FormationInfoMap;

    public Formation GetFormationByID(int kID)
    {
        if (!m_FormationInfoMap.ContainsKey(kID))
        {
            Debug.LogError("There is no such FormationID");
        }
        return m_FormationInfoMap[kID];
    }
}
