/*
 * Loads a JSON metadata asset from Resources, turns its option entries into a string key/value
 * table and its prop entries into PropDef objects, and exposes them through a static instance set
 * by the constructor. Initialize must run first: it parses the text, keeps each raw JSON node
 * beside its typed object, and builds the local option table plus an empty remote one. On every
 * refresh the local and remote tables are merged into a fresh dictionary. The merged strings are
 * then written by reflection into the TFGameOption fields whose GameOptionAttr id matches a key.
 * UpdateRemoteProperties swaps in a server table and repeats the merge.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using LitJson;
using Zalrevik;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.api;

public class GameDefManager
{
    /// 单例模式
    private static GameDefManager _sharedInstance;
    /// <summary>
    /// Returns whichever instance was constructed last; before any construction it logs an error
    /// and returns null.
    /// </summary>
    public static GameDefManager Instance
    {
        get
        {
            if (_sharedInstance == null)
            {
                Debug.LogError("GameDefManager尚未初始化");
            }
            return _sharedInstance;
        }
        private set
        {
        }
    }
    
    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher dispatcher { get; set; }

    /// <summary>
    /// Resources.Load path, so it names an asset under a Resources folder, given without its file
    /// extension.
    /// </summary>
    private string _resourceLocation = "Config/metadata";
    private RawDefMetadataLib _rawDefMetadataLib;

    // 最终生效的GameOptions列表，本地版本会被服务器版本覆盖掉
    private IDictionary<string, string> _gameOptionPairs;

    // 本地数据
    private IDictionary<string, string> _localProperties;
    // 从服务器下发的数据
    private IDictionary<string, string> _remoteProperties;


    private TFGameOption _gameOptions;
    public TFGameOption gameOptions
    {
        get { return _gameOptions;}
    }

    /// <summary>
    /// Only assigned when the metadata asset loads, so GetPropDefById needs a successful Initialize
    /// first.
    /// </summary>
    private IList<PropDef> _propDefs;

    public GameDefManager()
    {
        _sharedInstance = this;
    }

    public void Initialize()
    {
        TextAsset asset = Resources.Load(_resourceLocation) as TextAsset;
        // With no asset, nothing is parsed and the option objects, prop definitions and property
        // tables stay unset; only dump still runs.
        if (asset != null)
        {
            var text = asset.ToString();
            RawDefMetadataLib rawDefMetadataLib = parseRawMetadataLib(text);
            _rawDefMetadataLib = rawDefMetadataLib;

            InitializeGameOption(rawDefMetadataLib.options);//游戏配置
            InitializePropDefs(rawDefMetadataLib.props);    //道具配置
        }

        dump();
    }

    /// 初始化GameOption
    private void InitializeGameOption(List<RawDefOption> rawOptions)
    {
        IDictionary<string, string> localProperties = new Dictionary<string, string>();
        foreach (var rawOption in rawOptions)
        {
            // Keys are the option id as text and values are Convert.ToString of whatever JSON
            // value was parsed, e.g. id 2004 with value 30 gives key "2004" holding "30". A
            // repeated id overwrites the earlier entry.
            localProperties[rawOption.id.ToString()] = Convert.ToString(rawOption.value);
        }

        _localProperties = localProperties;
        // Remote starts empty so the merge in RefreshGameOptions has a table to read before any
        // server data arrives.
        _remoteProperties = new Dictionary<string, string>();

        _gameOptions = new TFGameOption();

        RefreshGameOptions();
    }

    /// PropDef数据初始化
    private void InitializePropDefs(List<RawDefBased> srcItems)
    {
        // 转化的方法
        TransformerFunc<RawDefBased, PropDef> transformer = delegate(RawDefBased srcItem)
        {
            PropDef propDef = new PropDef();
            // PropDef is filled from the raw JSON node attached in parseRawMetadataLib, since
            // RawDefBased itself declares no other data.
            LitJsonUtils.CopyProperties(srcItem.__SourceData__, propDef, true);
            return propDef;
        };
        _propDefs = CollectionUtils.Collect(srcItems, transformer);
    }

    //道具取得Id
    public PropDef GetPropDefById(int id)
    {
        // Linear scan returning the first PropDef whose id matches, or null when none does.
        foreach (var propDef in _propDefs)
        {
            if (propDef.id == id)
                return propDef;
        }
        return null;
    }

    /// 更新服务器下发的属性值
    public void UpdateRemoteProperties(IDictionary<string, string> properties)
    {
        Debug.Log("[Metadata] UpdateRemoteProperties. " + ObjectUtils.NullSafeToString(properties, true));
        // The new table replaces the previous remote table as a whole; keys sent earlier but
        // absent now drop out of the next merge.
        _remoteProperties = properties;
        RefreshGameOptions();
    }

    /// 从text里分析出来元元数据
    private RawDefMetadataLib parseRawMetadataLib(String text)
    {
        // The text is parsed twice, once into a JsonData tree and once into typed RawDef objects;
        // the tree is kept so items can later be read by keys the typed classes do not declare.
        JsonData jsonData = JsonMapper.ToObject(text);
        RawDefMetadataLib rawDefMetadataLib = JsonMapper.ToObject<RawDefMetadataLib>(text);

        rawDefMetadataLib.__SourceData__ = jsonData;
        appendSourceData(jsonData["options"], rawDefMetadataLib.options);  //游戏配置options
        appendSourceData(jsonData["props"], rawDefMetadataLib.props);  //道具配置props
        return rawDefMetadataLib;
    }

    /// 为RawDef附加上从Json直接解析的数据
    private void appendSourceData<T>(JsonData jsonItems, IList<T> items) where T : RawDefBased
    {
        // Raw nodes are matched to typed items purely by position: item i receives JSON element i.
        // A count mismatch returns before anything is attached.
        if (jsonItems == null && items == null)
        {
            return;
        }
        if (jsonItems != null && jsonItems.Count != items.Count)
        {
            return;
        }

        for (int i = 0; i < jsonItems.Count; i++)
        {
            items[i].__SourceData__ = jsonItems[i];
        }
    }

    /// 用于刷新GameOption
    private void RefreshGameOptions()
    {
        IDictionary<string, string> gameOptionPairs = new Dictionary<string, string>();//存放本地和网络数据
        CollectionUtils.AddAll(gameOptionPairs, _localProperties);
        CollectionUtils.AddAll(gameOptionPairs, _remoteProperties);//先存放本地的数据 在存放网络数据 网络数据更新值作用

        _gameOptionPairs = gameOptionPairs;

        // Fields are only written for keys present in the merged table, so a field whose key
        // disappears keeps its last value rather than resetting.
        UpdateGameOptionValues(_gameOptions, gameOptionPairs);//检查每一个字段，存在修改值为新key值
        Debug.Log("[Metadata] GameOptionPairs Update: \n " + ObjectUtils.NullSafeToString(gameOptionPairs, true));
        Debug.Log(String.Format("[Metadata] GameOption Update: \n {0}", _gameOptions));
    }

    /// 更新每一个gameOptionsObj(反射机制)
    private void UpdateGameOptionValues(TFGameOption gameOptionsObj, IDictionary<string, string> properties)
    {
        if (gameOptionsObj == null)
        {
            return;
        }

        // GetFields returns public fields only, so an option must be a public field carrying
        // GameOptionAttr to be filled; properties are not looked at.
        foreach (var member in typeof(TFGameOption).GetFields())
        {
            object[] attributes = member.GetCustomAttributes(typeof(GameOptionAttr), false);
            if (attributes.Length == 0)
            {
                continue;
            }

            // The attribute's int id becomes the lookup key as text: GlobalSpeedUpTime with id
            // 2004 reads key "2004", and that string is converted by ConvertUtils.ConvertTo to the
            // field's type, int here.
            string Id = ((GameOptionAttr)attributes[0]).Id.ToString();
            object oldValue = member.GetValue(gameOptionsObj);
            if (properties.ContainsKey(Id))
            {
                var newValue = ConvertUtils.ConvertTo(properties[Id], member.FieldType);
                if (!ObjectUtils.NullSafeEquals(oldValue, newValue))
                {
                    member.SetValue(gameOptionsObj, newValue);
                }
            }
        }
    }

    /// 用于调试的打印
    private void dump()
    {
        if (!Debug.isDebugBuild)
        {
            return;
        }

        StringBuilder sb = new StringBuilder();
        sb.Append("[Metadata] Dump \n");
        sb.Append("#################  GameOptions Value ################# \n");
        sb.Append(CollectionUtils.ToString(_gameOptionPairs, "\n"));
        sb.Append("\n\n");

        sb.Append("#################  GameOptions Obj ################# \n");
        sb.Append(ObjectUtils.ToStringReflection(_gameOptions));
        sb.Append("\n\n");

        sb.Append("#################  PropDef ################# \n");
        sb.Append(CollectionUtils.ToString(_propDefs, ","));

        sb.Append("\n\n");
        Debug.Log(sb);
    }
}

/// <summary>
/// Holds option values filled by reflection from the merged table, each field matched by the
/// numeric id in its GameOptionAttr.
/// </summary>
public class TFGameOption
{

    [GameOptionAttr(2004)]
    public int GlobalSpeedUpTime; //全局GameSpeed生效时间

    // 打印当前设置
    public override string ToString()
    {
        return ObjectUtils.ToStringReflection(this);
    }
}

/// <summary>
/// Marks a TFGameOption field with the numeric id of its option; the parameterless constructor
/// leaves Id at 0, which reads key "0".
/// </summary>
public class GameOptionAttr : Attribute
{
    public GameOptionAttr()
    {
    }

    public GameOptionAttr(int n)
    {
        Id = n;
    }

    public int Id { get; set; }
}
