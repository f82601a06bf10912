NUGET_PACKAGES ?= $(HOME)/.nuget/packages
XUNIT = $(NUGET_PACKAGES)/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe

build:
	dotnet build tests/CPS_NoneDisplay.Tests.csproj

test: build
	mono $(XUNIT) tests/bin/Debug/net48/CPS_NoneDisplay.Tests.dll

run: build
	mono src/bin/Debug/net48/CPS_NoneDisplay.exe

.PHONY: build test run
