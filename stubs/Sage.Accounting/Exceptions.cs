// Stand-in for the Sage 200 SDK (Sage.Accounting): types of Sage.Accounting.Exceptions the Sage 200 parts use.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.Exceptions
{
	public partial class AllocatedQuantityExceedsAvailableQuantityDUPEException : Exception
	{
		public AllocatedQuantityExceedsAvailableQuantityDUPEException() { }
		public AllocatedQuantityExceedsAvailableQuantityDUPEException(string message) : base(message) { }
	}

	public partial class AllocatedQuantityExceedsAvailableQuantityException : Exception
	{
		public AllocatedQuantityExceedsAvailableQuantityException() { }
		public AllocatedQuantityExceedsAvailableQuantityException(string message) : base(message) { }
	}

	public partial class CustomerAlreadyBelongsToPriceGroupException : Exception
	{
		public CustomerAlreadyBelongsToPriceGroupException() { }
		public CustomerAlreadyBelongsToPriceGroupException(string message) : base(message) { }
	}

	public partial class CustomerChangedException : Exception
	{
		public CustomerChangedException() { }
		public CustomerChangedException(string message) : base(message) { }
	}

	public partial class CustomerHasExceededCreditLimitException : Exception
	{
		public CustomerHasExceededCreditLimitException() { }
		public CustomerHasExceededCreditLimitException(string message) : base(message) { }
	}

	public partial class DeliveryDateIsEarlierThanOrderDateException : Exception
	{
		public DeliveryDateIsEarlierThanOrderDateException() { }
		public DeliveryDateIsEarlierThanOrderDateException(string message) : base(message) { }
	}

	public partial class DeliveryDateIsInThePastException : Exception
	{
		public DeliveryDateIsInThePastException() { }
		public DeliveryDateIsInThePastException(string message) : base(message) { }
	}

	public partial class Ex10039Exception : Exception
	{
		public Ex10039Exception() { }
		public Ex10039Exception(string message) : base(message) { }
	}

	public partial class Ex10279Exception : Exception
	{
		public Ex10279Exception() { }
		public Ex10279Exception(string message) : base(message) { }
	}

	public partial class Ex10280Exception : Exception
	{
		public Ex10280Exception() { }
		public Ex10280Exception(string message) : base(message) { }
	}

	public partial class Ex10458Exception : Exception
	{
		public Ex10458Exception() { }
		public Ex10458Exception(string message) : base(message) { }
	}

	public partial class Ex10741Exception : Exception
	{
		public Ex10741Exception() { }
		public Ex10741Exception(string message) : base(message) { }
	}

	public partial class Ex20235Exception : Exception
	{
		public Ex20235Exception() { }
		public Ex20235Exception(string message) : base(message) { }
	}

	public partial class Ex20245Exception : Exception
	{
		public Ex20245Exception() { }
		public Ex20245Exception(string message) : base(message) { }
	}

	public partial class Ex20257Exception : Exception
	{
		public Ex20257Exception() { }
		public Ex20257Exception(string message) : base(message) { }
	}

	public partial class Ex20258Exception : Exception
	{
		public Ex20258Exception() { }
		public Ex20258Exception(string message) : base(message) { }
	}

	public partial class Ex20284Exception : Exception
	{
		public Ex20284Exception() { }
		public Ex20284Exception(string message) : base(message) { }
	}

	public partial class Ex20301Exception : Exception
	{
		public Ex20301Exception() { }
		public Ex20301Exception(string message) : base(message) { }
	}

	public partial class Ex20319Exception : Exception
	{
		public Ex20319Exception() { }
		public Ex20319Exception(string message) : base(message) { }
	}

	public partial class Ex20320Exception : Exception
	{
		public Ex20320Exception() { }
		public Ex20320Exception(string message) : base(message) { }
	}

	public partial class Ex20355Exception : Exception
	{
		public Ex20355Exception() { }
		public Ex20355Exception(string message) : base(message) { }
	}

	public partial class Ex20450Exception : Exception
	{
		public Ex20450Exception() { }
		public Ex20450Exception(string message) : base(message) { }
	}

	public partial class Ex20502Exception : Exception
	{
		public Ex20502Exception() { }
		public Ex20502Exception(string message) : base(message) { }
	}

	public partial class Ex20503Exception : Exception
	{
		public Ex20503Exception() { }
		public Ex20503Exception(string message) : base(message) { }
	}

	public partial class Ex20541Exception : Exception
	{
		public Ex20541Exception() { }
		public Ex20541Exception(string message) : base(message) { }
	}

	public partial class Ex20591Exception : Exception
	{
		public Ex20591Exception() { }
		public Ex20591Exception(string message) : base(message) { }
	}

	public partial class Ex20655Exception : Exception
	{
		public Ex20655Exception() { }
		public Ex20655Exception(string message) : base(message) { }
	}

	public partial class Ex20701Exception : Exception
	{
		public Ex20701Exception() { }
		public Ex20701Exception(string message) : base(message) { }
	}

	public partial class Ex20702Exception : Exception
	{
		public Ex20702Exception() { }
		public Ex20702Exception(string message) : base(message) { }
	}

	public partial class Ex20703Exception : Exception
	{
		public Ex20703Exception() { }
		public Ex20703Exception(string message) : base(message) { }
	}

	public partial class Ex20704Exception : Exception
	{
		public Ex20704Exception() { }
		public Ex20704Exception(string message) : base(message) { }
	}

	public partial class Ex21097Exception : Exception
	{
		public Ex21097Exception() { }
		public Ex21097Exception(string message) : base(message) { }
	}

	public partial class Ex21178Exception : Exception
	{
		public Ex21178Exception() { }
		public Ex21178Exception(string message) : base(message) { }
	}

	public partial class Ex21190Exception : Exception
	{
		public Ex21190Exception() { }
		public Ex21190Exception(string message) : base(message) { }
	}

	public partial class Ex21225Exception : Exception
	{
		public Ex21225Exception() { }
		public Ex21225Exception(string message) : base(message) { }
	}

	public partial class Ex21228Exception : Exception
	{
		public Ex21228Exception() { }
		public Ex21228Exception(string message) : base(message) { }
	}

	public partial class IdenticalCreditDebitCodesException : Exception
	{
		public IdenticalCreditDebitCodesException() { }
		public IdenticalCreditDebitCodesException(string message) : base(message) { }
	}

	public partial class InsufficientFreeStockDUPEException : Exception
	{
		public InsufficientFreeStockDUPEException() { }
		public InsufficientFreeStockDUPEException(string message) : base(message) { }
	}

	public partial class InsufficientFreeStockException : Exception
	{
		public InsufficientFreeStockException() { }
		public InsufficientFreeStockException(string message) : base(message) { }
	}

	public partial class LineHasAllocatedStockException : Exception
	{
		public LineHasAllocatedStockException() { }
		public LineHasAllocatedStockException(string message) : base(message) { }
	}

	public partial class NoItemsReturnedForRepairException : Exception
	{
		public NoItemsReturnedForRepairException() { }
		public NoItemsReturnedForRepairException(string message) : base(message) { }
	}

	public partial class OrderHasAssociatedFullPaymentException : Exception
	{
		public OrderHasAssociatedFullPaymentException() { }
		public OrderHasAssociatedFullPaymentException(string message) : base(message) { }
	}

	public partial class OrderHasBeenAllocatedException : Exception
	{
		public OrderHasBeenAllocatedException() { }
		public OrderHasBeenAllocatedException(string message) : base(message) { }
	}

	public partial class OrderNumberAlreadyExistsException : Exception
	{
		public OrderNumberAlreadyExistsException() { }
		public OrderNumberAlreadyExistsException(string message) : base(message) { }
	}

	public partial class PriceAndDiscountHaveManualValuesException : Exception
	{
		public PriceAndDiscountHaveManualValuesException() { }
		public PriceAndDiscountHaveManualValuesException(string message) : base(message) { }
	}

	public partial class PriceStructureStockItemFreeOfChargeException : Exception
	{
		public PriceStructureStockItemFreeOfChargeException() { }
		public PriceStructureStockItemFreeOfChargeException(string message) : base(message) { }
	}

	public partial class ProductGroupChangedException : Exception
	{
		public ProductGroupChangedException() { }
		public ProductGroupChangedException(string message) : base(message) { }
	}

	public partial class SageAccountingException : Exception
	{
		public SageAccountingException() { }
		public SageAccountingException(string message) : base(message) { }
	}

	public partial class StockItemHoldingBelowMinimumLevelException : Exception
	{
		public StockItemHoldingBelowMinimumLevelException() { }
		public StockItemHoldingBelowMinimumLevelException(string message) : base(message) { }
	}

	public partial class StockItemHoldingBelowReorderLevelException : Exception
	{
		public StockItemHoldingBelowReorderLevelException() { }
		public StockItemHoldingBelowReorderLevelException(string message) : base(message) { }
	}

	public partial class StockItemHoldingExceedsMaximumException : Exception
	{
		public StockItemHoldingExceedsMaximumException() { }
		public StockItemHoldingExceedsMaximumException(string message) : base(message) { }
	}

	public partial class StockItemHoldingInsufficientDUPEException : Exception
	{
		public StockItemHoldingInsufficientDUPEException() { }
		public StockItemHoldingInsufficientDUPEException(string message) : base(message) { }
	}

	public partial class StockItemHoldingInsufficientException : Exception
	{
		public StockItemHoldingInsufficientException() { }
		public StockItemHoldingInsufficientException(string message) : base(message) { }
	}

	public partial class StockLevelBelowZeroException : Exception
	{
		public StockLevelBelowZeroException() { }
		public StockLevelBelowZeroException(string message) : base(message) { }
	}

}
