/*
 * Wraps a failed backend call as either a parsed server error response or a transport error from
 * WWW, and classifies it. Each constructor sets one of the two fields, and the Is methods decide
 * from whichever is present. ObtatixCompleteWithDialog uses that classification to choose its
 * dialog.
 */
using UniRx;
using Obtatix;
using System;

public class ObtatixException : Exception
{
    private ObtatixErrorResponse errorResponse;
    private WWWErrorException ex;

    public ObtatixException(ObtatixErrorResponse errorResponse)
    {
        this.errorResponse = errorResponse;
    }

    public ObtatixException(WWWErrorException ex)
    {
        this.ex = ex;
    }

    public string GetMessage()
    {
        // Transport errors carry no response, so they give an empty message and code -1, which no
        // code check matches.
        return errorResponse == null ? String.Empty : errorResponse.errorMessage;
    }

    public int GetCode()
    {
        return errorResponse == null ? -1 : errorResponse.errorCode;
    }

    public bool IsInternetConnectionNotAvailable()
    {
        // Matched on the text of the wrapped error, not on a status code.
        return ex != null && ex.ToString().Contains("Couldn't resolve host");
    }

    public bool IsServerNotAvailable()
    {
        if (ex != null)
        {
            if (ex.StatusCode == 502)
                return true;
            return ex.ToString().Contains("Failed to connect to");
        }
        return false;
    }

    public bool IsUnknownError()
    {
        // Wrapped transport errors that match neither pattern end up here.
        return IsServerNotAvailable() == false
            && IsInternetConnectionNotAvailable() == false
            && errorResponse == null;
    }

    public override string ToString()
    {
        if (IsInternetConnectionNotAvailable())
        {
            return "ObtatixException{ Interner connection is not available, " + ex + " }";
        }
        if (IsServerNotAvailable())
        {
            return "ObtatixException{ Server is not available }";
        }
        if (IsUnknownError())
        {
            return "ObtatixException{ Unknwon error }";
        }
        return "ObtatixException{errorCode=" + GetCode() + ", errorMessage=" + GetMessage() + "}";
    }

    public bool IsBannedException()
    {
        // Codes 20000 to 20998 count as bans; 20999 does not.
        return GetCode() >= 20000 && GetCode() < 20999;
    }

    public bool IsTokenNotFoundException()
    {
        return GetCode() == 10002;
    }
}
