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
-- LdCategoriaLinha.cs: LdCategoriaLinha
CREATE TABLE IF NOT EXISTS ldp_ld_categoria_linha (
  CodCatLinha INT NOT NULL,
  CodGrLinha INT NOT NULL,
  Descricao VARCHAR(60) NOT NULL,
  Ativo VARCHAR(5) NOT NULL,
  PRIMARY KEY (CodCatLinha, CodGrLinha)
);

-- LdDadosGerenteSetor.cs: LdDadosGerenteSetor
CREATE TABLE IF NOT EXISTS ldp_ld_dados_gerente_setor (
  CodCanal INT NOT NULL,
  CodRegiao INT NOT NULL,
  CodArea INT NOT NULL,
  CodSubCanal INT NOT NULL,
  CodSetor INT NOT NULL,
  CodGerente INT NOT NULL,
  PRIMARY KEY (CodCanal, CodRegiao, CodArea, CodSubCanal, CodSetor, CodGerente)
);

-- LdEmbarque.cs: LdEmbarque
CREATE TABLE IF NOT EXISTS ldp_ld_embarque (
  NrEmbarque INT NOT NULL PRIMARY KEY,
  FretePago INT NOT NULL,
  DatVencto DATE NOT NULL,
  ValFrete DECIMAL(19,4) NOT NULL,
  ValAbat DECIMAL(19,4) NOT NULL,
  Observacao VARCHAR(200) NOT NULL,
  Pedagio DECIMAL(19,4) NOT NULL,
  CargaDescarga DECIMAL(19,4) NOT NULL,
  Diarias DECIMAL(19,4) NOT NULL,
  Seguro DECIMAL(19,4) NOT NULL,
  Icms DECIMAL(19,4) NOT NULL,
  Km DECIMAL(19,4) NOT NULL
);

-- LdExtItNotaFisc.cs: LdExtItNotaFisc
CREATE TABLE IF NOT EXISTS ldp_ld_ext_it_nota_fisc (
  CodEstabel VARCHAR(3) NOT NULL,
  NrNotaFis VARCHAR(16) NOT NULL,
  Serie VARCHAR(5) NOT NULL,
  NrSeqFat INT NOT NULL,
  ItCodigo VARCHAR(16) NOT NULL,
  Cofins DECIMAL(19,4) NOT NULL,
  CustoTotal DECIMAL(19,4) NOT NULL,
  ICMS DECIMAL(19,4) NOT NULL,
  DescFin DECIMAL(19,4) NOT NULL,
  PIS DECIMAL(19,4) NOT NULL,
  ROL DECIMAL(19,4) NOT NULL,
  Logistica DECIMAL(19,4) NOT NULL,
  Comissao DECIMAL(19,4) NOT NULL,
  Frete DECIMAL(19,4) NOT NULL,
  DF DECIMAL(19,4) NOT NULL,
  Margem DECIMAL(19,4) NOT NULL,
  Lucro DECIMAL(19,4) NOT NULL,
  DtEmisNota DATE NOT NULL,
  OutrosImpostos DECIMAL(19,4) NOT NULL,
  PercCresc DECIMAL(19,4) NOT NULL,
  DFMatriz DECIMAL(19,4) NOT NULL,
  DFRegional DECIMAL(19,4) NOT NULL,
  PercRoyalty DECIMAL(19,4) NOT NULL,
  PercDescAdd DECIMAL(19,4) NOT NULL,
  TabPreco VARCHAR(8) NOT NULL,
  PrecoTabela DECIMAL(19,4) NOT NULL,
  Armazenagem DECIMAL(19,4) NOT NULL,
  PRIMARY KEY (CodEstabel, NrNotaFis, Serie, NrSeqFat)
);

-- LdExtItNotaFiscTemp.cs: LdExtItNotaFiscTemp
CREATE TABLE IF NOT EXISTS ldp_ld_ext_it_nota_fisc_temp (
  CodEstabel VARCHAR(3) NOT NULL,
  NrNotaFis VARCHAR(16) NOT NULL,
  Serie VARCHAR(5) NOT NULL,
  NrSeqFat INT NOT NULL,
  ItCodigo VARCHAR(16) NOT NULL,
  Cofins DECIMAL(19,4) NOT NULL,
  CustoTotal DECIMAL(19,4) NOT NULL,
  ICMS DECIMAL(19,4) NOT NULL,
  DescFin DECIMAL(19,4) NOT NULL,
  PIS DECIMAL(19,4) NOT NULL,
  ROL DECIMAL(19,4) NOT NULL,
  Logistica DECIMAL(19,4) NOT NULL,
  Comissao DECIMAL(19,4) NOT NULL,
  Frete DECIMAL(19,4) NOT NULL,
  DF DECIMAL(19,4) NOT NULL,
  Margem DECIMAL(19,4) NOT NULL,
  Lucro DECIMAL(19,4) NOT NULL,
  DtEmisNota DATE NOT NULL,
  OutrosImpostos DECIMAL(19,4) NOT NULL,
  PercCresc DECIMAL(19,4) NOT NULL,
  DFMatriz DECIMAL(19,4) NOT NULL,
  DFRegional DECIMAL(19,4) NOT NULL,
  PercRoyalty DECIMAL(19,4) NOT NULL,
  PercDescAdd DECIMAL(19,4) NOT NULL,
  TabPreco VARCHAR(8) NOT NULL,
  PrecoTabela DECIMAL(19,4) NOT NULL,
  Armazenagem DECIMAL(19,4) NOT NULL,
  PRIMARY KEY (CodEstabel, NrNotaFis, Serie, NrSeqFat)
);

-- LdExtPedVenda.cs: LdExtPedVenda
CREATE TABLE IF NOT EXISTS ldp_ld_ext_ped_venda (
  nrPedido VARCHAR(10) NOT NULL PRIMARY KEY,
  custoLogistica DECIMAL(19,4) NOT NULL,
  rentabilidadeProjetada DECIMAL(19,4) NOT NULL,
  rentabilidadeReal DECIMAL(19,4) NOT NULL,
  custoFrete DECIMAL(19,4) NOT NULL,
  custoDespAdm DECIMAL(19,4) NOT NULL,
  custoDespCom DECIMAL(19,4) NOT NULL,
  tipoTabela VARCHAR(8) NOT NULL,
  descFin DECIMAL(19,4) NOT NULL,
  nomeAbLogistica VARCHAR(8) NOT NULL
);

-- LdGerente.cs: LdGerente
CREATE TABLE IF NOT EXISTS ldp_ld_gerente (
  CodGerente INT NOT NULL PRIMARY KEY,
  NomeGerente VARCHAR(60) NOT NULL,
  EmailGerente VARCHAR(60) NOT NULL,
  UserAd VARCHAR(60) NOT NULL,
  Ativo VARCHAR(5) NOT NULL
);

-- LdGrupoValor.cs: LdGrupoValor
CREATE TABLE IF NOT EXISTS ldp_ld_grupo_valor (
  CodGrLinha INT NOT NULL PRIMARY KEY,
  Descricao VARCHAR(60) NOT NULL,
  Ativo VARCHAR(5) NOT NULL
);

-- LdIntegrarB2bErro.cs: LdIntegrarB2bErro
CREATE TABLE IF NOT EXISTS ldp_ld_integrar_b2b_erro (
  serieDocto VARCHAR(5) NOT NULL,
  nroDocto VARCHAR(16) NOT NULL,
  iSequen INT NOT NULL,
  cdErro INT NOT NULL,
  mensagem VARCHAR(70) NOT NULL,
  PRIMARY KEY (serieDocto, nroDocto, iSequen, cdErro)
);

-- LdItemLoja.cs: LdItemLoja
CREATE TABLE IF NOT EXISTS ldp_ld_item_loja (
  ItCodigo VARCHAR(16) NOT NULL PRIMARY KEY,
  CodSitTrib INT NOT NULL,
  DescCupom VARCHAR(60)
);

-- LdItemMateriaPrima.cs: LdItemMateriaPrima
CREATE TABLE IF NOT EXISTS ldp_ld_item_materia_prima (
  ItCodigoOrig VARCHAR(16) NOT NULL,
  ItCodigoMat VARCHAR(16) NOT NULL,
  PRIMARY KEY (ItCodigoOrig, ItCodigoMat)
);

-- issue 6

-- issue 7

-- issue 8

