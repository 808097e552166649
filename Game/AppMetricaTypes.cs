/// <summary>
/// A callback signature that takes an AppMetrica config, plus the error kinds for a device-ID
/// request.
/// </summary>
public delegate void ConfigUpdateHandler(YandexAppMetricaConfig config);

public enum YandexAppMetricaRequestDeviceIDError
{
    UNKNOWN,
    NETWORK,
    INVALID_RESPONSE
}
