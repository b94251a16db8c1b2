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
-- Estabelecimento.cs: Estabelecimento
CREATE TABLE IF NOT EXISTS ldp_Estabelecimento (
  CodEstabel VARCHAR(3) NOT NULL PRIMARY KEY,
  Nome VARCHAR(40) NOT NULL,
  CGC VARCHAR(19) NOT NULL,
  Cidade VARCHAR(25) NOT NULL,
  Estado VARCHAR(2) NOT NULL
);

-- FamComerc.cs: FamComerc
CREATE TABLE IF NOT EXISTS ldp_fam_comerc (
  FmCodCom VARCHAR(8) NOT NULL PRIMARY KEY,
  Descricao VARCHAR(30) NOT NULL
);

-- Familia.cs: Familia
CREATE TABLE IF NOT EXISTS ldp_familia (
  FmCodigo VARCHAR(8) NOT NULL PRIMARY KEY,
  Descricao VARCHAR(30) NOT NULL,
  CodComprado VARCHAR(12) NOT NULL
);

-- GrCli.cs: GrCli
CREATE TABLE IF NOT EXISTS ldp_gr_cli (
  CodGrCli INT NOT NULL PRIMARY KEY,
  Descricao VARCHAR(50) NOT NULL,
  Portador INT NOT NULL
);

-- GrupoEstoque.cs: GrupoEstoque
CREATE TABLE IF NOT EXISTS ldp_grupo_estoque (
  GeCodigo INT NOT NULL PRIMARY KEY,
  Descricao VARCHAR(30) NOT NULL
);

-- HistoricoEmbarque.cs: HistoricoEmbarque
CREATE TABLE IF NOT EXISTS ldp_historico_embarque (
  codEstabel VARCHAR(2) NOT NULL,
  embarque VARCHAR(12) NOT NULL,
  sequencia INT NOT NULL,
  codItiner INT NOT NULL,
  dtUltPrevisao DATE NOT NULL,
  CodPtoContr INT NOT NULL,
  DtEfetiva DATE NOT NULL,
  PRIMARY KEY (codEstabel, embarque, sequencia, codItiner)
);

-- HistoricoProcImp.cs: HistoricoProcImp
CREATE TABLE IF NOT EXISTS ldp_historico_proc_imp (
  CodEstabel VARCHAR(3) NOT NULL,
  NrProcImp VARCHAR(12) NOT NULL,
  CodItiner INT NOT NULL,
  Sequencia INT NOT NULL,
  CodPtoContr INT NOT NULL,
  DtUltPrevisao DATE NOT NULL,
  DtEfetiva DATE NOT NULL,
  PRIMARY KEY (CodEstabel, NrProcImp, CodItiner, Sequencia)
);

-- ItNotaFiscal.cs: ItNotaFiscal
CREATE TABLE IF NOT EXISTS ldp_it_nota_fiscal (
  CodEstabel VARCHAR(3) NOT NULL,
  NrNotaFis VARCHAR(16) NOT NULL,
  Serie VARCHAR(5) NOT NULL,
  NrSeqFat INT NOT NULL,
  ItCodigo VARCHAR(6) NOT NULL,
  NrPedcli VARCHAR(12) NOT NULL,
  NatOperacao VARCHAR(6) NOT NULL,
  VlMercLiq DECIMAL(19,4) NOT NULL,
  QtFaturada DECIMAL(19,4) NOT NULL,
  VlPreuni DECIMAL(19,4) NOT NULL,
  VlTotItem DECIMAL(19,4) NOT NULL,
  PesoLiqFat DECIMAL(19,4) NOT NULL,
  VlPretab DECIMAL(19,4) NOT NULL,
  ICMS DECIMAL(19,4) NOT NULL,
  PercRedIpi DECIMAL(19,4) NOT NULL,
  PercRedIss DECIMAL(19,4) NOT NULL,
  PIS DECIMAL(19,4) NOT NULL,
  COFINS DECIMAL(19,4) NOT NULL,
  PRIMARY KEY (CodEstabel, NrNotaFis, Serie, NrSeqFat, ItCodigo)
);

-- ItemDocEst.cs: ItemDocEst
CREATE TABLE IF NOT EXISTS ldp_item_doc_est (
  NroDocto VARCHAR(16) NOT NULL,
  SerieDocto VARCHAR(5) NOT NULL,
  CodEmitente INT NOT NULL,
  NatOperacao VARCHAR(6) NOT NULL,
  Sequencia INT NOT NULL,
  ItCodigo VARCHAR(16) NOT NULL,
  PrecoUnit DECIMAL(19,4) NOT NULL,
  Quantidade DECIMAL(19,4) NOT NULL,
  ContaContabil VARCHAR(17) NOT NULL,
  NroComp VARCHAR(16) NOT NULL,
  SerieComp VARCHAR(5) NOT NULL,
  NatComp VARCHAR(6) NOT NULL,
  PRIMARY KEY (NroDocto, SerieDocto, CodEmitente, NatOperacao, Sequencia)
);

-- ItemEstab.cs: ItemEstab
CREATE TABLE IF NOT EXISTS ldp_item_estab (
  CodEstabel VARCHAR(3) NOT NULL,
  ItCodigo VARCHAR(6) NOT NULL,
  DepositoPad VARCHAR(3) NOT NULL,
  ValUnitGgfM DECIMAL(19,4) NOT NULL,
  ValUnitMatM DECIMAL(19,4) NOT NULL,
  ValUnitMobM DECIMAL(19,4) NOT NULL,
  QtidadeAtu DECIMAL(19,4) NOT NULL,
  PRIMARY KEY (CodEstabel, ItCodigo)
);

-- Itinerario.cs: Itinerario
CREATE TABLE IF NOT EXISTS ldp_itinerario (
  CodItiner INT NOT NULL PRIMARY KEY,
  PtoEmbarque INT NOT NULL,
  PtoChegada INT NOT NULL
);

-- issue 5

-- issue 6

-- issue 7

-- issue 8

