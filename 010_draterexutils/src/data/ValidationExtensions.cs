/*
 * Runs DataAnnotations validation on any object in three styles: throwing on failure, returning
 * only a pass/fail flag, or returning the flag together with the collected results. Each method
 * builds a fresh ValidationContext around the target and delegates to Validator.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace draterex.utils.data
{
    using System;

    public static class ValidationExtensions
    {
        /// <summary>
        /// ValidateObject without validateAllProperties checks only Required properties and
        /// class-level attributes. A [Range] or [StringLength] violation therefore does not throw
        /// here, while both Try methods, which pass true, do report it.
        /// </summary>
        public static void ValidateModel<T>(this T target)
        {
            var validationContext = new ValidationContext(target, null, null);
            Validator.ValidateObject(target, validationContext);
        }


        /// <summary>
        /// Валидация объекта
        /// </summary>
        private static void ValidateByDataAnnotation(object instance)
        {
            var results = new List<ValidationResult>();
            var context = new ValidationContext(instance);
            var isValid = Validator.TryValidateObject(instance, context, results, validateAllProperties: true);

            if (isValid) return;

            var errorMsg = string.Join("\n", results.Select(r => r.ErrorMessage));
            throw new Exception("Invalid configuration!':\n" + errorMsg);
        }

        /// <summary>
        /// The results list is discarded, so callers learn only whether validation passed.
        /// </summary>
        public static bool TryValidateModel<T>(this T target)
        {
            var validationContext = new ValidationContext(target, null, null);
            var results = new List<ValidationResult>();
            return Validator.TryValidateObject(target, validationContext, results, true);
        }

        /// <summary>
        /// results is always assigned a new list, which stays empty when validation succeeds.
        /// </summary>
        public static bool TryValidate<T>(this T @object, out ICollection<ValidationResult> results)
        {
            var validationContext = new ValidationContext(@object, null, null);
            results = new List<ValidationResult>();
            return Validator.TryValidateObject(@object, validationContext, results, true);
        }
    }
}
