/*
 * Loads offers from the game server, merges them with offers configured in the editor, and answers
 * which offer to show at a placement. Init registers for events and requests offers, and the reply
 * arrives in OnGotOffers. That method rebuilds the offer list and the segment table, initialises
 * payments and raises OnModelUpdate. Offers are requested again after a long enough pause, and
 * when check data arrives before any offers were loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using M3Tournaments;
using UnityEngine;

[CreateAssetMenu(fileName = "OfferManager", menuName = "Offers/OfferManager")]
public class OfferManagerImpl : ScriptableObject, IOfferManager, IGameServerEventHandler, IEventHandler
{
    /// <summary>
    /// Starts with an empty handler, so it can be raised without a null check.
    /// </summary>
    public event Action OnModelUpdate = () => { };
    
    [SerializeField]
    private string _mainScenePlacementName;
    [SerializeField]
    private TextAsset _serverJson;
    [SerializeField, Validate(typeof(IOffer))]
    private ScriptableObject[] _staticOffers;

    /// <summary>
    /// Stays null until the first non-null server reply, and while it is null placement lookups
    /// return null.
    /// </summary>
    private List<IOffer> _offers;
    private Dictionary<string, IOfferSegment> _segments = new Dictionary<string, IOfferSegment>();

    private int _pauseTime;
    
    public IOffer GetOfferByPlacement(string placement)
    {
        if (_offers == null) return null;
        
        var offers = _offers.Where(x => x.GetPlacements().Contains(placement) && x.IsAvailable());
        if (offers.Count() == 0) return null;
        
        // Among the matching available offers the highest priority wins, and on a tie the first in
        // list order is taken, with static offers ahead of server ones. Example: priorities 3, 5,
        // 5 return the first offer with 5.
        int maxPriority = offers.Max(x => x.Priority);
        return offers.FirstOrDefault(x => x.Priority == maxPriority);
    }

    public void Init()
    {
        EventManager.Instance.AddHandler(this);
        UpdateOffers();
    }

    public void UpdateOffers()
    {
        Debug.Log("OfferManager::Update Offers");
        
        GameServer.Instance.Offers.GetOffers(OnGotOffers);
    }

    public void OnPause(bool pauseStatus)
    {
        // Times are whole seconds since startup. Pausing stores the time, and resuming refetches
        // offers only if the pause lasted longer than the sleep time; a sleep time of -1 turns
        // this off. Example: paused at 100, resumed at 400, sleep time 120 gives 300 > 120 and a
        // refetch.
        int currTime = (int)Time.realtimeSinceStartup;
        int sleepTime = IapController.Instance.Settings.sleepTimeForUpdate;
        if (pauseStatus)
        {
            _pauseTime = currTime;
        }
        else if(currTime - _pauseTime > sleepTime && sleepTime > -1)
        {
            UpdateOffers();
        }
    }

    public string GetMainScenePlacement()
    {
        return _mainScenePlacementName;
    }

    public IEnumerable<string> GetActiveSegemtns()
    {
        foreach (var segment in _segments.Values)
        {
            if(segment.IsActive())
                yield return segment.Id;
        }
    }

    public bool IsSegmentActive(string id)
    {
        return _segments.ContainsKey(id) && _segments[id].IsActive();
    }
    
    private void OnGotOffers(ServerOffersDto dto)
    {
        if (dto == null)
        {
            if (!IapController.Instance.IsInitialized())
            {
                IapController.Instance.InitializePaymentSystem();
            }
            
            OnModelUpdate();
            return;
        }

        // Products are added to storage first because UpdatePacks below looks up each pack's
        // product by key in ProductsStorage.
        for (int i = 0; i < dto.products.Count; i++)
        {
            IapController.Instance.ProductsStorage.AddProduct(dto.products[i]);
        }
        
        _offers = new List<IOffer>();
        for (int i = 0; i < _staticOffers.Length; i++)
        {
            var offer = (IOffer)_staticOffers[i];
            offer.UpdatePacks();
            _offers.Add(offer);
        }
        
        _segments.Clear();
        // Built before the server offers because each OfferServerImpl receives this table;
        // ToDictionary throws if two segments share an id.
        _segments = dto.segments.ToDictionary(x => x.id, x => (IOfferSegment)x);
        foreach (var offerDto in dto.offers)
        {
            var offer = new OfferServerImpl(offerDto, _segments);
            // Server offers whose assets resolve to null are left out.
            if (offer.GetAssets() != null)
            {
                offer.UpdatePacks();
                _offers.Add(offer);
            }
        }
        Debug.Log(_offers.Count); 
        IapController.Instance.InitializePaymentSystem();
        OnModelUpdate();
    }

    public void OnCheckDataReceived(CheckData checkData)
    {
        if (_offers == null)
        {
            UpdateOffers();
        }
    }

    public void OnM3TournamentDataReceived(List<M3TournamentDTO> m3Tournaments){}

    public void OnGameServerTimerUpdated(){}

    public void ConnectionStatusChanged(bool isConnected){}
}
