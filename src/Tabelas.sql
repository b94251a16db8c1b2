-- The local tables that the classes of namespace Tabelas keep, one per class, named exactly as the
-- classes write them. Text columns are as wide as their field in the interface file; decimals are
-- DECIMAL(19,4); flags sent as "True"/"False" are VARCHAR(5). Loaded by banco.sh.

-- Tabelas.cs: OrdemCompra
CREATE TABLE IF NOT EXISTS ldp_ordem_compra (
  NumeroOrdem INT NOT NULL PRIMARY KEY,
  NumPedido INT NOT NULL,
  ItCodigo VARCHAR(16) NOT NULL,
  PrecoFornec DECIMAL(19,4) NOT NULL,
  QtSolic DECIMAL(19,4) NOT NULL,
  Situacao INT NOT NULL,
  QtAcumRec DECIMAL(19,4) NOT NULL,
  Empresa INT NOT NULL,
  CodEstabCtr VARCHAR(3) NOT NULL,
  DepAlmoxar VARCHAR(3) NOT NULL,
  CodCondPag INT NOT NULL,
  ContaContabil VARCHAR(17) NOT NULL,
  DataEmissao DATE NOT NULL,
  DescItem VARCHAR(60) NOT NULL,
  CodEmitente INT NOT NULL
);

-- Tabelas.cs: Requisicao
CREATE TABLE IF NOT EXISTS ldp_Requisicao (
  NrRequisicao INT NOT NULL PRIMARY KEY,
  Narrativa VARCHAR(1990) NOT NULL
);

-- issue 3

-- issue 4

-- issue 5

-- issue 6

-- issue 7

-- Movimento.cs: Movimento
CREATE TABLE IF NOT EXISTS ldp_Movimento (
  EpCodigo INT NOT NULL,
  SeqUni INT NOT NULL,
  TipoLacto INT NOT NULL,
  Transacao INT NOT NULL,
  CtCodigo VARCHAR(8) NOT NULL,
  ScCodigo VARCHAR(8) NOT NULL,
  Referencia VARCHAR(10) NOT NULL,
  Serie VARCHAR(5) NOT NULL,
  CodEstabel VARCHAR(3) NOT NULL,
  Data DATE NOT NULL,
  Valor DECIMAL(19,4) NOT NULL,
  PRIMARY KEY (EpCodigo, SeqUni)
);

-- MovtoEstoq.cs: MovtoEstoq
CREATE TABLE IF NOT EXISTS ldp_movto_estoq (
  NrTrans INT NOT NULL PRIMARY KEY,
  CodEstabel VARCHAR(3) NOT NULL,
  ItCodigo VARCHAR(16) NOT NULL,
  ScCodigo VARCHAR(8) NOT NULL,
  CtCodigo VARCHAR(8) NOT NULL,
  NroDocto VARCHAR(16) NOT NULL,
  EspDocto INT NOT NULL,
  CodEmitente INT NOT NULL,
  TipoTrans INT NOT NULL,
  NrOrdProdu INT NOT NULL,
  DtTrans DATE NOT NULL,
  ValorNota DECIMAL(19,4) NOT NULL,
  Quantidade DECIMAL(19,4) NOT NULL,
  ValorMatM DECIMAL(19,4) NOT NULL,
  ValorMobM DECIMAL(19,4) NOT NULL,
  ValorGgfM DECIMAL(19,4) NOT NULL,
  CodDepos VARCHAR(3) NOT NULL,
  CodLocaliz VARCHAR(10) NOT NULL,
  CodEspec VARCHAR(3) NOT NULL,
  NatOperacao VARCHAR(6) NOT NULL
);

-- Natureza.cs: Natureza
CREATE TABLE IF NOT EXISTS ldp_Natureza (
  NatOperacao VARCHAR(6) NOT NULL PRIMARY KEY,
  Denominacao VARCHAR(35) NOT NULL,
  EmiteDuplic VARCHAR(1) NOT NULL,
  BaixaEstoq VARCHAR(1) NOT NULL,
  Tipo INT NOT NULL,
  Transf VARCHAR(1) NOT NULL,
  CodEsp VARCHAR(2) NOT NULL,
  CdTribIpi INT NOT NULL,
  CdTribIss INT NOT NULL,
  CdTribIcm INT NOT NULL
);

-- OrcamConta.cs: OrcamConta
CREATE TABLE IF NOT EXISTS ldp_orcam_conta (
  AnoFiscal INT NOT NULL,
  EpCodigo INT NOT NULL,
  TipoOrcam VARCHAR(5) NOT NULL,
  CtCodigo VARCHAR(8) NOT NULL,
  ScCodigo VARCHAR(8) NOT NULL,
  ContaContabil VARCHAR(17) NOT NULL,
  VlOrc1 DECIMAL(19,4) NOT NULL,
  VlOrc2 DECIMAL(19,4) NOT NULL,
  VlOrc3 DECIMAL(19,4) NOT NULL,
  VlOrc4 DECIMAL(19,4) NOT NULL,
  VlOrc5 DECIMAL(19,4) NOT NULL,
  VlOrc6 DECIMAL(19,4) NOT NULL,
  VlOrc7 DECIMAL(19,4) NOT NULL,
  VlOrc8 DECIMAL(19,4) NOT NULL,
  VlOrc9 DECIMAL(19,4) NOT NULL,
  VlOrc10 DECIMAL(19,4) NOT NULL,
  VlOrc11 DECIMAL(19,4) NOT NULL,
  VlOrc12 DECIMAL(19,4) NOT NULL,
  PRIMARY KEY (AnoFiscal, EpCodigo, TipoOrcam, CtCodigo, ScCodigo)
);

-- OrdManut.cs: OrdManut
CREATE TABLE IF NOT EXISTS ldp_ord_manut (
  NrOrdProdu INT NOT NULL PRIMARY KEY,
  CtDesp VARCHAR(8) NOT NULL,
  ScDesp VARCHAR(8) NOT NULL
);

-- ParamEstoq.cs: ParamEstoq
CREATE TABLE IF NOT EXISTS ldp_param_estoq (
  SeqParamCE INT NOT NULL PRIMARY KEY,
  UltPerFech VARCHAR(7) NOT NULL,
  UltFechDia DATE NOT NULL,
  ContabAte DATE NOT NULL
);

-- PedidoCompr.cs: PedidoCompr
CREATE TABLE IF NOT EXISTS ldp_pedido_compr (
  NumPedido INT NOT NULL PRIMARY KEY,
  CodEmitente INT NOT NULL,
  DataPedido DATE NOT NULL,
  Responsavel VARCHAR(12) NOT NULL
);

-- PrItPer.cs: PrItPer
CREATE TABLE IF NOT EXISTS ldp_pr_it_per (
  CodEstabel VARCHAR(3) NOT NULL,
  ItCodigo VARCHAR(16) NOT NULL,
  Periodo DATE NOT NULL,
  ValUnitMatM DECIMAL(19,4) NOT NULL,
  ValUnitMobM DECIMAL(19,4) NOT NULL,
  ValUnitGgfM DECIMAL(19,4) NOT NULL,
  PRIMARY KEY (CodEstabel, ItCodigo, Periodo)
);

-- PrazoCompra.cs: PrazoCompra
CREATE TABLE IF NOT EXISTS ldp_prazo_compra (
  nrOrdem INT NOT NULL,
  itCodigo VARCHAR(16) NOT NULL,
  parcela INT NOT NULL,
  Un VARCHAR(2) NOT NULL,
  qtdSalForn DECIMAL(19,4) NOT NULL,
  dataEntrega DATE NOT NULL,
  PRIMARY KEY (nrOrdem, parcela)
);

-- ProcessoImp.cs: ProcessoImp
CREATE TABLE IF NOT EXISTS ldp_processo_imp (
  CodEstabel VARCHAR(3) NOT NULL,
  NrProcImp VARCHAR(12) NOT NULL,
  CodDespachante INT NOT NULL,
  CodFabricante INT NOT NULL,
  CodExportador INT NOT NULL,
  NumPedido INT NOT NULL,
  CodItiner INT NOT NULL,
  PRIMARY KEY (CodEstabel, NrProcImp)
);

-- SaldoTerc.cs: SaldoTerc
CREATE TABLE IF NOT EXISTS ldp_saldo_terc (
  SerieDocto VARCHAR(5) NOT NULL,
  NroDocto VARCHAR(7) NOT NULL,
  NatOperacao VARCHAR(6) NOT NULL,
  ItCodigo VARCHAR(6) NOT NULL,
  CodRefer VARCHAR(8) NOT NULL,
  Tipo VARCHAR(1) NOT NULL,
  Lote VARCHAR(10) NOT NULL,
  CodEstabel VARCHAR(3) NOT NULL,
  CodLocaliz VARCHAR(10) NOT NULL,
  CodDepos VARCHAR(3) NOT NULL,
  CodEmitente INT NOT NULL,
  Sequencia INT NOT NULL,
  TipoSalTerc INT NOT NULL,
  NrOrdProd INT NOT NULL,
  TipoValor INT NOT NULL,
  Valor DECIMAL(19,4) NOT NULL,
  Quantidade DECIMAL(19,4) NOT NULL,
  QtdIni DECIMAL(19,4) NOT NULL,
  DtRetorno DATE NOT NULL,
  PRIMARY KEY (SerieDocto, NroDocto, CodEmitente, NatOperacao, ItCodigo, CodRefer, Sequencia)
);

-- issue 8

