NUGET_PACKAGES ?= $(HOME)/.nuget/packages
XUNIT = $(NUGET_PACKAGES)/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
# Lets Mono's SerialPort open the stand-in radio's pseudo-terminal (see stubs/ptyfix.c).
PTYFIX = LD_PRELOAD=$(CURDIR)/stubs/ptyfix.so

build: stubs/ptyfix.so
	dotnet build tests/CPS_NoneDisplay.Tests.csproj

stubs/ptyfix.so: stubs/ptyfix.c
	gcc -shared -fPIC -o $@ $< -ldl

test: build
	$(PTYFIX) mono $(XUNIT) tests/bin/Debug/net48/CPS_NoneDisplay.Tests.dll

run: build
	rm -f /tmp/ttyRADIO
	python3 stubs/radio.py /tmp/ttyRADIO & radio=$$!; \
	while [ ! -e /tmp/ttyRADIO ]; do sleep 0.1; done; \
	$(PTYFIX) mono src/bin/Debug/net48/CPS_NoneDisplay.exe; \
	kill $$radio

.PHONY: build test run
