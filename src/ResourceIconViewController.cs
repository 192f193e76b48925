/*
 * Sends one harvest request at a time for the owner building and applies the server's answer.
 * GetResource packs the building's DBKey into the request and hands three delegates to the socket:
 * one that sends, one that reads the reply and one for errors. An ACK sets the player's gold, mana
 * stone and soul totals from the reply, then OnHarvested empties the building and plays the
 * effects. A NAK shows a town warning.
 */
using UnityEngine;
using System;
using WD_Define;

/// <summary>
/// The collect icon over a resource building (gold mine, crystal mine, statue of the earth
/// goddess). Tapping it, or the collect button of the building menu, harvests what the building
/// holds through the server; the server answers with the player's new totals. A running resource
/// booster shows its effect on every icon.
/// </summary>
public class ResourceIconViewController : MonoBehaviour
{
    public CollectBuilding OwnerBuilding;
    public GameObject Obj_BoosterEffect;
    public GameObject Prefab_GetEffect;
    public AudioClip Clip_GetResource;

    /// <summary>
    /// Set when a request goes out and cleared by the receive or error delegate, so taps made while
    /// a harvest is pending send nothing.
    /// </summary>
    bool IsServerRequest = false;

    void OnClick()
    {
        GetResource();
    }

    public void OnBoosterEffect()
    {
        if (Obj_BoosterEffect != null)
            Obj_BoosterEffect.SetActive(true);
    }

    public void OffBoosterEffect()
    {
        if (Obj_BoosterEffect != null)
            Obj_BoosterEffect.SetActive(false);
    }

    public void GetResource()
    {
        if (OwnerBuilding == null || IsServerRequest)
            return;
        IsServerRequest = true;

        // The reply resets this captured building even if OwnerBuilding is changed before the
        // answer arrives.
        CollectBuilding kBuilding = OwnerBuilding;
        AsyncSocketBase.Send_Process send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolTown.CGS_RESOURCE_HARVEST_REQ kProtocol = WD_ProtocolTown.CGS_RESOURCE_HARVEST_REQ.CreateInstance();
            kProtocol.m_nBuildingIdentity = kBuilding.DBKey;
            AsyncSocket.Instance.Send(kProtocol, recv_proc);
        };

        AsyncSocketBase.Recv_Process recv = delegate(object protocol)
        {
            // Cleared before the reply is checked, so an ACK, a NAK or any other reply lets the
            // icon be tapped again.
            IsServerRequest = false;
            ReaL.Protocol kMessage = (ReaL.Protocol)protocol;
            // Replies are told apart by their repository_id string. An ACK gives the new totals,
            // which replace the local values.
            if (kMessage.repository_id() == "WD_ProtocolTown.GCS_RESOURCE_HARVEST_ACK")
            {
                WD_ProtocolTown.GCS_RESOURCE_HARVEST_ACK kAck = kMessage as WD_ProtocolTown.GCS_RESOURCE_HARVEST_ACK;
                UserDataManager.Instance.SetGold(kAck.m_kUserPoint.m_nTotalGold, true);
                UserDataManager.Instance.SetManaStone(kAck.m_kUserPoint.m_nTotalMana, true);
                UserDataManager.Instance.SetSoul(kAck.m_kUserPoint.m_nTotalSoul, true);
                OnHarvested(kBuilding);
            }
            else if (kMessage.repository_id() == "WD_ProtocolTown.GCS_RESOURCE_HARVEST_NAK")
            {
                WD_ProtocolTown.GCS_RESOURCE_HARVEST_NAK kNak = kMessage as WD_ProtocolTown.GCS_RESOURCE_HARVEST_NAK;
                // On a NAK the building keeps its stored amounts and its icon.
                TownMaster.Instance.DetectTownWarnning(kNak.m_wErrorCode, "WD_ProtocolTown");
            }
        };

        AsyncSocketBase.Error_Process error = delegate(Exception exception)
        {
            // A failed exchange only unlocks the icon; the building and the totals stay as they
            // were.
            IsServerRequest = false;
        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv, error);
    }

    /// <summary>
    /// The building starts filling again from nothing and its icon goes away.
    /// </summary>
    void OnHarvested(CollectBuilding kBuilding)
    {
        // All three resource pairs are zeroed, whichever resource the building produces.
        kBuilding.AccumulateTime = 0.0f;
        kBuilding.AlreadyHaveResourceGold = 0.0f;
        kBuilding.HaveResourceGold = 0.0f;
        kBuilding.AlreadyHaveResourceManaStone = 0.0f;
        kBuilding.HaveResourceManaStone = 0.0f;
        kBuilding.AlreadyHaveResourceSoul = 0.0f;
        kBuilding.HaveResourceSoul = 0.0f;
        kBuilding.ProductBehavior.OffFullResourceIcon();
        kBuilding.ProductBehavior.OffResourceIcon();

        if (Prefab_GetEffect != null)
        {
            GameObject kEffect = Prefab_GetEffect.Spawn();
            kEffect.transform.position = transform.position;
        }
        if (Clip_GetResource != null)
            SoundEffectModule.PlayEffect(Clip_GetResource, 0.0f, 1);

        // Runs after the ACK handler has already set the new totals, so the view shows them.
        TownMaster.Instance.ReflashUserDataView();
    }
}
