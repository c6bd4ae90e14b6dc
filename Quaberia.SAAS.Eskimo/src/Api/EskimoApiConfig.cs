/*
 * Declares the delegate clients use to turn a response into an exception.
 */
using System;
using RestSharp;
using Quaberia.SAAS.Eskimo.Objects;

namespace Quaberia.SAAS.Eskimo.Api
{
    public delegate Exception EskimoExceptionFactory(string methodName, RestResponse response);
}
