using System.Collections.Generic;
using UnityEngine;

public struct UIPool<T> where T : Component, IPoolableObject
{
    private readonly List<T> _itemPool;
    private List<T> _activedPool;
    private readonly Transform _poolParent;
    //параметр который хранит в себе ссылку на Transform из которого был взят объект и отдельно храним начальный родитель всегда
    private Transform _baseTransform;
    private readonly T _baseObject;
    private bool _needChangeParent;


    public UIPool(T baseObject, Transform baseParent, int startSize = 64, GameObject parentGameObjcet = null)
    {
        _baseTransform = baseParent;
        if (parentGameObjcet == null )
        {
            _poolParent = new GameObject($"{baseObject.name}_PoolParent").transform;
            _poolParent.SetParent(UIMainController.Instance.poolContainer);
            _needChangeParent = true;
        }
        else
        {
            _needChangeParent = baseParent.GetInstanceID() != parentGameObjcet.transform.GetInstanceID();
            _poolParent = parentGameObjcet.transform;   
        }
        
        _baseObject = baseObject;
        _itemPool = new List<T>(startSize);
        _activedPool = new List<T>();
        int counter = 0;
        while (counter < startSize)
        {
            Instantiate();
            counter++;
        }
    }
    
    
    
    public UIPool(T baseObject, Transform baseParent, int startSize, GameObject parentGameObjcet, bool async)
    {
        _baseTransform = baseParent;
        if (parentGameObjcet == null )
        {
            _poolParent = new GameObject($"{baseObject.name}_PoolParent").transform;
            _poolParent.SetParent(UIMainController.Instance.poolContainer);
            _needChangeParent = true;
        }
        else
        {
            _needChangeParent = baseParent.GetInstanceID() != parentGameObjcet.transform.GetInstanceID();
            _poolParent = parentGameObjcet.transform;   
        }
        
        _baseObject = baseObject;
        _itemPool = new List<T>(startSize);
        _activedPool = new List<T>();
        if ( async )
        {
        }
        else  
        {
            int counter = 0;
            while (counter < startSize)
            {
                Instantiate();
                counter++;
            }
        }
    }

    public T Instantiate(bool notAddToPool = false)
    {
        T item = Object.Instantiate(_baseObject);
        item.transform.SetParent(_poolParent);
        item.gameObject.SetActive(false);
        item.transform.localScale = Vector3.one;
        if (!notAddToPool)
            _itemPool.Add(item);
        item.InitPool();
        return item;
    }

    public T Get(bool createWhenNoneLeft = true)
    {
        return Get(_baseTransform, createWhenNoneLeft);
    }
    
    //смогли достать из пула - возвращаем объект из пула, не смогли - создаем нового

    //если передан параметр, то даем возможность указать добавить новый придет на борду или останется в нечельм
    //по умолчанию все что было до введения параметра - true, чтобы ничего не поломать
    public T Get(Transform cTransform, bool createWhenNoneLeft = true)
    {
        if (_itemPool == null)
        {
            Debug.LogError("Error: pool not created!");
            return null;
        }

        if (_itemPool.Count > 0)
        {
            T item = _itemPool[_itemPool.Count - 1];
            //если была дана другая parentGameObject при создании
            //то взависимости от совпадения id инстантсов parent - идет или не идет изменение parent
            if (_needChangeParent)
            {   
                item.gameObject.transform.SetParent(cTransform);
            }
            
            item.gameObject.SetActive(true);
            _itemPool.RemoveAt(_itemPool.Count - 1);
            _activedPool.Add(item);
            item.gameObject.transform.localScale = Vector3.one;
            var localPosition = item.gameObject.transform.localPosition;
            localPosition.z = 0f;
            item.gameObject.transform.localPosition = localPosition;
            
            return item;
        }
        else if (createWhenNoneLeft)
        {
            T item = Instantiate(true);
            _activedPool.Add(item);
            //если была дана другая parentGameObject при создании
            //то взависимости от совпадения id инстантсов parent - идет или не идет изменение parent
            if (_needChangeParent)
            {   
                item.gameObject.transform.SetParent(cTransform);
            }
            item.gameObject.SetActive(true);
            item.gameObject.transform.localScale = Vector3.one;
            var localPosition = item.gameObject.transform.localPosition;
            localPosition.z = 0f;
            item.gameObject.transform.localPosition = localPosition;
            
            return item;
        }
        else
        {
            return null;
        }
    }
    public void Destroy(T item)
    {
        if (item == null)
        {
            return;
        }

        //если был дан parent при создании, то после уничтожения изменения parent на начальный
        if (_needChangeParent)
        {
            item.transform.SetParent(_poolParent);
            item.transform.localScale = Vector3.one;
        }
        item.gameObject.SetActive(false);
        _itemPool.Add(item);
        _activedPool.Remove(item);
        item.Reset();
    }

    public void DestroyAll(Transform cTransform)
    {
        if ( _itemPool == null || _activedPool == null) return;

        for (int i = _activedPool.Count - 1; i >= 0; i--)
        {
            T item = _activedPool[i];
            if ( item.gameObject.GetInstanceID() != cTransform.gameObject.GetInstanceID() ) continue;
            if (_needChangeParent)
            {
                item.transform.localScale = Vector3.one;
                item.transform.SetParent(_poolParent);
            }
            item.gameObject.SetActive(false);
            item.Reset();
            _itemPool.Add(item);
            _activedPool.RemoveAt(i);
        }
    }

    public void DestroyAllFrom(Transform cTransform)
    {
        if ( _itemPool == null || _activedPool == null) return;
        int id = cTransform.gameObject.GetInstanceID();
        for (int i = _activedPool.Count - 1; i >= 0; i--)
        {
            var item = _activedPool[i];
            if (item.gameObject.transform.parent.GetInstanceID() != id) continue;
            if (_needChangeParent)
            {
                item.transform.localScale = Vector3.one;
                item.transform.SetParent(_poolParent);
            }
            item.gameObject.SetActive(false);
            item.Reset();
            _itemPool.Add(item);
            _activedPool.RemoveAt(i);
        }
    }

    //уничтожает все объекты и переворачивает в пул
    public void DestroyAll()
    {
        if ( _itemPool == null || _activedPool == null) return;

        for (int i = _activedPool.Count - 1; i >= 0; i--)
        {
            T item = _activedPool[i];
            //если был дан parent при создании, то после уничтожения изменения parent на начальный
            if (_needChangeParent)
            {
                item.transform.localScale = Vector3.one;
                item.transform.SetParent(_poolParent);
            }
            item.gameObject.SetActive(false);
            item.Reset();
            _itemPool.Add(item);
            _activedPool.RemoveAt(i);
        }
    }

    //извлекает все объекты из пула у которых вид активный
    public List<T> GetActived()
    {
        if (_activedPool == null)
            _activedPool = new List<T>();

        return _activedPool;
    }
}
