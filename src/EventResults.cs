/// <summary>
/// EventResult
/// </summary>
public delegate void EventResult( params string [] strs);

/// <summary>
/// Callback for events that pass no result strings.
/// </summary>
public delegate void EventResultNoParam();

/// <summary>
/// PayItem 回调
/// </summary>
public delegate void EventResultWithPayItem( PayItem payItem );

/// <summary>
/// 返回计费结果，支付成功则为true
/// </summary>
public delegate void EventResultWithPayItemResult(PayItem payItem,bool success); 

/// <summary>
/// Each of these three interfaces gives a type a single setup call for one pay channel (SMS, Google
/// or Apple) and nothing else.
/// </summary>
public interface IInitSMSPayChannel
{
    void InitSMSPayChannel();
}

public interface IInitGooglePayChannel
{
    void InitGooglePayChannel();
}

public interface IInitApplePayChannel
{
    void InitApplePayChannel();
}
