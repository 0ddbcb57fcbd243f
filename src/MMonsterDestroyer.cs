/*
 * Removes a monster from the manager and destroys it when it leaves this trigger area.
 */
using UnityEngine;

public class MMonsterDestroyer : MonoBehaviour
{
    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject != null)
        {
            MMonsterManager.instance.DeleteMonster(col.GetComponent<MMonster>().key);
            Destroy(col.gameObject);     
        }
    }
}
