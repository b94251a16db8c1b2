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

-- issue 8
-- SubConta.cs: SubConta
CREATE TABLE IF NOT EXISTS ldp_sub_conta (
  ScCodigo VARCHAR(8) NOT NULL PRIMARY KEY,
  Descricao VARCHAR(32) NOT NULL
);

-- TabUnidade.cs: TabUnidade
CREATE TABLE IF NOT EXISTS ldp_tab_unidade (
  Un VARCHAR(2) NOT NULL PRIMARY KEY,
  Descricao VARCHAR(15) NOT NULL
);

-- TipoDocto.cs: TipoDocto
CREATE TABLE IF NOT EXISTS ldp_tipo_docto (
  CodDocto VARCHAR(4) NOT NULL PRIMARY KEY,
  Descricao VARCHAR(40) NOT NULL
);

-- TipoTax.cs: TipoTax
CREATE TABLE IF NOT EXISTS ldp_Tipo_Tax (
  CodTax INT NOT NULL PRIMARY KEY,
  Descricao VARCHAR(30) NOT NULL
);

-- UsuarMestre.cs: UsuarMestre
CREATE TABLE IF NOT EXISTS ldp_usuar_mestre (
  CodUsuario VARCHAR(12) NOT NULL,
  CodEmailLocal VARCHAR(50) NOT NULL,
  PRIMARY KEY (CodUsuario, CodEmailLocal)
);

-- embalag.cs: Embalag
CREATE TABLE IF NOT EXISTS ldp_embalag (
  SiglaEmb VARCHAR(2) NOT NULL PRIMARY KEY,
  Descricao VARCHAR(30) NOT NULL
);

-- ldDadosMargemContribuicao.cs: ldDadosMargemContribuicao
CREATE TABLE IF NOT EXISTS ldp_ld_dados_margem_contribuicao (
  codEstabel VARCHAR(3) NOT NULL,
  serie VARCHAR(8) NOT NULL,
  nrNotaFis VARCHAR(16) NOT NULL,
  nrSeqFat INT NOT NULL,
  itCodigo VARCHAR(16) NOT NULL,
  serieDocto VARCHAR(8) NOT NULL,
  nroDocto VARCHAR(16) NOT NULL,
  natOperacao VARCHAR(16) NOT NULL,
  sequencia INT NOT NULL,
  codEmitente INT NOT NULL,
  dtEmisNota DATE NOT NULL,
  dtCancela DATE NOT NULL,
  codCanal INT NOT NULL,
  codRegiao INT NOT NULL,
  codArea INT NOT NULL,
  codSubCanal INT NOT NULL,
  codSetor INT NOT NULL,
  qtFaturada DECIMAL(19,4) NOT NULL,
  vlMercLiq DECIMAL(19,4) NOT NULL,
  cpv DECIMAL(19,4) NOT NULL,
  frete DECIMAL(19,4) NOT NULL,
  logistica DECIMAL(19,4) NOT NULL,
  descFin DECIMAL(19,4) NOT NULL,
  comissao DECIMAL(19,4) NOT NULL,
  percCres DECIMAL(19,4) NOT NULL,
  icms DECIMAL(19,4) NOT NULL,
  pis DECIMAL(19,4) NOT NULL,
  cofins DECIMAL(19,4) NOT NULL,
  armazenagem DECIMAL(19,4) NOT NULL,
  dfMatriz DECIMAL(19,4) NOT NULL,
  dfRegional DECIMAL(19,4) NOT NULL,
  royalt DECIMAL(19,4) NOT NULL,
  descFinAdd DECIMAL(19,4) NOT NULL,
  PRIMARY KEY (codEstabel, serie, nrNotaFis, nrSeqFat, itCodigo, serieDocto, nroDocto, natOperacao, sequencia)
);

-- ldcarteiravendedor.cs: LdCarteiraVendedor
CREATE TABLE IF NOT EXISTS ldp_ld_carteira_vendedor (
  CodVendedor INT NOT NULL,
  Periodo DATE NOT NULL,
  CodCliente INT NOT NULL,
  PRIMARY KEY (CodVendedor, Periodo, CodCliente)
);

