/*
 * Wraps an ICertificateManagerProxy so that each certificate operation returns a bool and an
 * errorMsg. The command methods all go through DoCommand. DoCommand maps the command to a feature
 * and asks IsFeatureSupported, which calls GetSupportedFeatures to check that the proxy exists and
 * is available. It then sends the command and checks the type of the returned object. UploadFile
 * and DownloadFile skip the feature check and test the path and the proxy themselves. The proxy
 * given to the constructor is the only state, and the supported-feature list is fetched from it
 * again for every command.
 */
using System;
using System.Collections.Generic;
using qualelia.CertificateStore.Forms.Properties;

namespace qualelia.CertificateStore.Forms
{
    /// <summary>
    /// Wraps the welrofen proxy. Every call returns false with a message when there is no proxy or
    /// it is unavailable, so callers only need to check the bool and show errorMsg.
    /// </summary>
    internal class CertificateManagerAdapter
    {
        /// <summary>
        /// A null proxy is accepted; calls that reach the proxy check then fail with
        /// CertStoreNotReferenced.
        /// </summary>
        public CertificateManagerAdapter(ICertificateManagerProxy mgrProxy)
        {
            ManagerProxy = mgrProxy;
        }

        public ICertificateManagerProxy ManagerProxy { get; }

        public bool GetSupportedFeatures(out CertificateManagerFeature[] features, out string errorMsg)
        {
            // Cleared first so that features is null on both failure paths.
            features = null;
            if (ManagerProxy == null)
            {
                errorMsg = Resources.CertStoreNotReferenced;
                return false;
            }
            if (!ManagerProxy.IsAvailable)
            {
                errorMsg = Resources.CertStoreUnavailable;
                return false;
            }
            // Nothing is cached here, so every command costs one feature query on the proxy before
            // the command itself.
            features = ManagerProxy.GetSupportedFeatures();
            errorMsg = null;
            return true;
        }

        public bool IsFeatureSupported(CertificateManagerFeature feat, out string errorMsg)
        {
            if (!GetSupportedFeatures(out var features, out errorMsg))
                return false;
            // Succeeds only if the feature appears in the list; a null list or an absent feature
            // gives false while errorMsg keeps the null set by GetSupportedFeatures.
            return features != null && Array.IndexOf(features, feat) != -1;
        }

        public bool GetCertificates(out string errorMsg, out List<Certificate> certificates)
        {
            // object stands as the argument type because this command sends no input; the other
            // parameterless commands use the same pattern.
            return DoCommand<object, List<Certificate>>(CertificateManagerCommand.GetCertificates, null, out errorMsg, out certificates);
        }

        public bool GetCertificateUsage(CertificateUsageArgs args, out string errorMsg, out CertificateInfoDisplayName[] usage)
        {
            return DoCommand(CertificateManagerCommand.GetCertificateUsage, args, out errorMsg, out usage);
        }

        public bool AddCertificate(AddCertificateArgs args, out string errorMsg, out AddCertificateResult result)
        {
            return DoCommand(CertificateManagerCommand.AddCertificate, args, out errorMsg, out result);
        }

        public bool ExportCertificate(ExportCertificateArgs args, out string errorMsg, out CertificateExportState? result)
        {
            return DoCommand(CertificateManagerCommand.ExportCertificate, args, out errorMsg, out result);
        }

        public bool GenerateCertificate(GenerateCertificateArgs args, out string errorMsg, out Certificate result)
        {
            return DoCommand(CertificateManagerCommand.GenerateCertificate, args, out errorMsg, out result);
        }

        public bool RemoveCertificate(string args, out string errorMsg, out bool result)
        {
            // args is passed as the raw command input; result becomes true only when the proxy
            // returns a boxed bool true.
            return DoCommand(CertificateManagerCommand.RemoveCertificate, args, out errorMsg, out result);
        }

        public bool EditCertificate(EditCertificateArgs args, out string errorMsg, out bool result)
        {
            return DoCommand(CertificateManagerCommand.EditCertificate, args, out errorMsg, out result);
        }

        public bool GetDefaultGenerationParams(out string errorMsg, out GenerateCertificateArgs result)
        {
            return DoCommand<object, GenerateCertificateArgs>(CertificateManagerCommand.GetDefaultGenerationParams, null, out errorMsg, out result);
        }

        public bool GetLastChangeTime(out string errorMsg, out DateTime result)
        {
            return DoCommand<object, DateTime>(CertificateManagerCommand.GetLastChangeTime, null, out errorMsg, out result);
        }

        public bool UploadFile(string path, out string errorMsg)
        {
            if (string.IsNullOrEmpty(path))
            {
                errorMsg = Resources.InvalidInputPath;
                return false;
            }
            if (ManagerProxy == null)
            {
                errorMsg = Resources.CertStoreNotReferenced;
                return false;
            }
            if (!ManagerProxy.IsAvailable)
            {
                errorMsg = Resources.CertStoreUnavailable;
                return false;
            }
            // A failed upload with no message from the proxy gets Resources.Unknown, so a failure
            // on this path always carries text to show.
            var ok = ManagerProxy.UploadFile(path, out errorMsg);
            if (!ok && string.IsNullOrEmpty(errorMsg))
                errorMsg = Resources.Unknown;
            return ok;
        }

        public bool DownloadFile(string path, out string destPath, out string errorMsg)
        {
            destPath = null;
            if (string.IsNullOrEmpty(path))
            {
                errorMsg = Resources.InvalidInputPath;
                return false;
            }
            if (ManagerProxy == null)
            {
                errorMsg = Resources.CertStoreNotReferenced;
                return false;
            }
            if (!ManagerProxy.IsAvailable)
            {
                errorMsg = Resources.CertStoreUnavailable;
                return false;
            }
            var ok = ManagerProxy.DownloadFile(path, out destPath, out errorMsg);
            if (!ok)
            {
                if (string.IsNullOrEmpty(errorMsg))
                    errorMsg = Resources.Unknown;
            }
            else if (string.IsNullOrEmpty(destPath))
            {
                // A reported success without a destination path is turned into a failure; destPath
                // keeps whatever the proxy returned.
                errorMsg = Resources.InvalidOutputPath;
                ok = false;
            }
            return ok;
        }

        private bool DoCommand<TArgs, TResult>(CertificateManagerCommand cmd, TArgs inputArgs, out string errorMsg, out TResult result)
        {
            // Assigned up front so the out parameter is defined on each early return.
            result = default(TResult);
            CertificateManagerFeature feature;
            switch (cmd)
            {
                case CertificateManagerCommand.GetCertificates:
                    feature = CertificateManagerFeature.GetCertificates;
                    break;
                case CertificateManagerCommand.AddCertificate:
                    feature = CertificateManagerFeature.AddCertificate;
                    break;
                case CertificateManagerCommand.RemoveCertificate:
                    feature = CertificateManagerFeature.RemoveCertificate;
                    break;
                case CertificateManagerCommand.GenerateCertificate:
                    feature = CertificateManagerFeature.GenerateCertificate;
                    break;
                case CertificateManagerCommand.EditCertificate:
                    feature = CertificateManagerFeature.EditCertificate;
                    break;
                case CertificateManagerCommand.ExportCertificate:
                    feature = CertificateManagerFeature.ExportCertificate;
                    break;
                case CertificateManagerCommand.GetCertificateUsage:
                    feature = CertificateManagerFeature.GetCertificateUsage;
                    break;
                case CertificateManagerCommand.GetLastChangeTime:
                    feature = CertificateManagerFeature.GetLastChangeTime;
                    break;
                case CertificateManagerCommand.GetDefaultGenerationParams:
                    feature = CertificateManagerFeature.GetDefaultGenerationParams;
                    break;
                default:
                    // Commands without a matching feature fall back to None, so they run only if
                    // the proxy lists None; otherwise the call returns false with errorMsg null.
                    feature = CertificateManagerFeature.None;
                    break;
            }
            if (!IsFeatureSupported(feature, out errorMsg))
                return false;
            // The proxy's errorMsg replaces the one from the feature check; unlike the file
            // methods, an empty message on failure is passed through unchanged.
            var ok = ManagerProxy.DoCommand(new CertificateManagerCommandArgs(cmd, inputArgs), out errorMsg, out var output);
            if (ok)
            {
                // The pattern match rejects null as well as a wrong type, so null output gives
                // UnexpectedReturnType even for reference results. For value types a boxed value
                // matches: boxed true for RemoveCertificate becomes result = true.
                if (output is TResult typed)
                {
                    result = typed;
                }
                else
                {
                    errorMsg = Resources.UnexpectedReturnType;
                    ok = false;
                }
            }
            return ok;
        }
    }
}
