using System;
using System.Collections;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using System.Net;
using System.Net.Sockets;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework
{
   /// <summary>
   /// Lets endpoint parameters accept endpoint objects, IP addresses or address text, one at a time
   /// or as a collection.
   /// </summary>
   public class NamedIPEndPointTransformationAttribute : ArgumentTransformationAttribute
   {
      public override object Transform(EngineIntrinsics engineIntrinsics, object inputData)
      {
         // Null input stays null; no endpoint is built for it.
         object transformResult = null;

         if (inputData != null)
         {
            // Each element is converted on its own and the result is an object array in the same
            // order; a single bad element throws for the whole input.
            if (inputData is ICollection)
            {
               ArrayList resultList = new ArrayList();
               foreach (Object item in (ICollection)inputData)
               {
                  resultList.Add(TransformSingleItem(item));
               }
               transformResult = resultList.ToArray(typeof(object));
            }
            else
            {
               // A string is not an ICollection, so a lone address string is handled here as a
               // single item.
               transformResult = TransformSingleItem(inputData);
            }
         }

         return transformResult;
      }

      private static NamedIPEndPoint TransformSingleItem(object inputObject)
      {
         // Unwrap PSObject first so the type checks below see the real value.
         if (inputObject is PSObject)
         {
            inputObject = ((PSObject)inputObject).BaseObject;
         }

         NamedIPEndPoint endpoint;

         if (inputObject is NamedIPEndPoint)
         {
            endpoint = (NamedIPEndPoint)inputObject;
         }
         else if (inputObject is IPEndPoint)
         {
            // An IPEndPoint keeps both its address text and its port.
            endpoint = new NamedIPEndPoint(((IPEndPoint)inputObject).Address.ToString(),
               ((IPEndPoint)inputObject).Port);
         }
         else if (inputObject is IPAddress)
         {
            // A bare IPAddress has no port, so the port is left null.
            endpoint = new NamedIPEndPoint(inputObject.ToString(), null);
         }
         else if (inputObject is string)
         {
            endpoint = TryParseAddress((string)inputObject);
         }
         else
         {
            // Any other type is rejected as a binding error that names both the received type and
            // the expected endpoint type.
            string error =
               String.Format(Strings.Core_NamedIPEndPointTransformationAttribute_TransformSingleItem_UnexpectedType,
                  inputObject.GetType().Name, typeof(NamedIPEndPoint).Name);
            throw new ParameterBindingException(error);
         }
         return endpoint;
      }

      /// <summary>
      /// Takes a string, and tests the string to see if the string contains an
      /// address/port combination we output it as an endpoint.  Otherwise we
      /// return an endpoint with just the address portion.
      /// Valid inputs will be:
      /// v4addr
      /// v6addr
      /// v4addr:port
      /// [v6addr]:port
      /// 
      /// Any other inputs will be treated as an address (even if invalid)
      /// and just returned.
      /// </summary>
      /// <param name="address">A string input that should contain an address
      /// and port if specifying a port.  Should not use name notation.
      /// </param>
      /// <returns>A NamedIPEndpoint that should contain the proper information.</returns>
      internal static NamedIPEndPoint TryParseAddress(string address)
      {
         // Strings without a colon are returned unchanged with no port, even when they are not
         // valid addresses.
         int? port = null;
         string outAddress = address;

         //if it's not wrapped in the IPv6-style [] it may contain a port in the last :...port
         if (address.IndexOf(":") != -1)
         {
            // A full IPv6 address, bare or bracketed without a trailing port, keeps its last group
            // as address; "::1" gives address "::1" and no port.
            if (IPAddress.TryParse(address, out IPAddress testIP)
               //has colon, and the whole thing is an IPv6
               && testIP.AddressFamily == AddressFamily.InterNetworkV6
               //and is NOT formatted as ipv6:port, push as ipv6
               && !address.Contains("]:"))
            {
               port = null;
               outAddress = address.TrimStart('[').TrimEnd(']');
            }
            else
            {
               //cracked the easy part, may contain a port at the end..
               string portString = address.Substring(address.LastIndexOf(":") + 1);

               //if the last portion of the ipv6 address can parse to an int off the end...
               if (int.TryParse(portString, out int outPort))
               {
                  //.. so it's probably a port, output it without the :
                  port = outPort;
                  outAddress = address.Substring(0, address.LastIndexOf(":"));

                  //if the thing without the port at the end is an ipv6 trim the []
                  if (IPAddress.TryParse(address, out testIP)
                     //has colon, and the whole thing is an IPv6
                     && testIP.AddressFamily == AddressFamily.InterNetworkV6)
                  {
                     // Strip the brackets so "[::1]:443" yields address "::1" rather than "[::1]".
                     outAddress = outAddress.TrimStart('[').TrimEnd(']');
                  }
               }
            }
         }

         // When the text after the last colon is not an integer, the whole input is kept as the
         // address.
         return new NamedIPEndPoint(outAddress, port);
      }
   }
}
