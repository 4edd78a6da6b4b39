/*
 * Workflow activity that builds an ApiCalls client from two required token arguments, awaits its
 * GetUnpaidInvoices call with an argument of 0, and publishes the result through the Invoices
 * output. All work happens in ExecuteAsync. The output is written inside the delegate it returns,
 * so it uses the context passed to that delegate rather than the one from the start of execution.
 */
using System;
using System.Activities;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using TALDAVIO.EconomicAPI.API;
using TALDAVIO.EconomicAPI.Models;
using UiPath.Shared.Activities;
using UiPath.Shared.Activities.Localization;


namespace TALDAVIO.EconomicAPI.Activities
{
    [LocalizedDisplayName(nameof(TALDAVIO.EconomicAPI.Activities.Properties.Resources.GetReportRow_DisplayName))]
    [LocalizedDescription(nameof(TALDAVIO.EconomicAPI.Activities.Properties.Resources.GetReportRow_Description))]
    public class GetReportRow : ContinuableAsyncCodeActivity
    {
        #region Properties

        /// <summary>
        /// If set, continue executing the remaining activities even if the current activity has failed.
        /// </summary>
        [LocalizedCategory(nameof(TALDAVIO.EconomicAPI.Activities.Properties.Resources.Common_Category))]
        [LocalizedDisplayName(nameof(TALDAVIO.EconomicAPI.Activities.Properties.Resources.ContinueOnError_DisplayName))]
        [LocalizedDescription(nameof(TALDAVIO.EconomicAPI.Activities.Properties.Resources.ContinueOnError_Description))]
        public override InArgument<bool> ContinueOnError { get; set; }

        /// <summary>
        /// Receives the object returned by GetUnpaidInvoices; it is assigned only when that call
        /// completes without throwing, because an exception stops ExecuteAsync before the delegate
        /// is returned.
        /// </summary>
        [LocalizedDisplayName(nameof(TALDAVIO.EconomicAPI.Activities.Properties.Resources.GetReportRow_Row_DisplayName))]
        [LocalizedDescription(nameof(TALDAVIO.EconomicAPI.Activities.Properties.Resources.GetReportRow_Row_Description))]
        [LocalizedCategory(nameof(TALDAVIO.EconomicAPI.Activities.Properties.Resources.Output_Category))]
        public OutArgument<Invoices> Invoices { get; set; }

        /// <summary>
        /// Passed as the first ApiCalls constructor argument, with AppSecretToken second;
        /// RequiredArgument makes designer validation flag the activity when this is left unbound.
        /// </summary>
        [DisplayName("AgreementGrantToken")]
        [RequiredArgument]
        [LocalizedCategory(nameof(TALDAVIO.EconomicAPI.Activities.Properties.Resources.Options_Category))]
        public InArgument<string> AgreementGrantToken { get; set; }

        [DisplayName("AppSecretToken")]
        [RequiredArgument]
        [LocalizedCategory(nameof(TALDAVIO.EconomicAPI.Activities.Properties.Resources.Options_Category))]
        public InArgument<string> AppSecretToken { get; set; }

        #endregion

        #region Constructors

        public GetReportRow()
        {
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Adds no metadata of its own; argument registration is left entirely to the base
        /// implementation.
        /// </summary>
        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);
        }

        protected async override Task<Action<AsyncCodeActivityContext>> ExecuteAsync(AsyncCodeActivityContext context, CancellationToken cancellationToken)
        {

            #region  Get Invoices
            // Both tokens are read from the context before the await, and a new client is built on
            // every execution.
            ApiCalls apiCalls = new ApiCalls(AgreementGrantToken.Get(context), AppSecretToken.Get(context));
            var invoices = await apiCalls.GetUnpaidInvoices(0);
            #endregion
            // Outputs
            return (ctx) => {
                // Assigns the invoices captured from the awaited call, using the context the
                // delegate receives.
                Invoices.Set(ctx, invoices);
            };
        }

        #endregion
    }
}
