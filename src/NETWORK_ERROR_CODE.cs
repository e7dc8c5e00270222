/// <summary>
/// Outcome of a server request as published by ServerProxy.
/// </summary>
public enum NETWORK_ERROR_CODE
{
    SUCCESS = 0,
    EMPTY_RESPONSE,
    RESULT_FAILED,
    JSON_PARSING_FAILED,
    NETWORK_NOT_REACHABLE,
}
