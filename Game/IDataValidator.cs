/*
 * Contract that returns true or false on whether dictionary data of a given version passes its
 * checks.
 */
using System;
using System.Collections.Generic;

public interface IDataValidator
{
    bool Validate(Version serializationVersion, Dictionary<string, object> data);
}
