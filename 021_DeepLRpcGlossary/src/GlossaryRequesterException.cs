/*
 * Thrown by the glossary requester when a call returns a non-success status or a body that
 * deserializes to a null envelope.
 */
using System;

namespace DeepL.Rpc.Glossary;

[Serializable]
public class GlossaryRequesterException : Exception
{
    public GlossaryRequesterException()
    {
    }

    public GlossaryRequesterException( string message )
        : base( message )
    {
    }

    public GlossaryRequesterException( string message, Exception innerException )
        : base( message, innerException )
    {
    }
}
